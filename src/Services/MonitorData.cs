/*
 * Carries one snapshot of point-monitor input: the point history flags, the picked entities, and
 * an object-snap point that is exposed only when the flags allow it.
 */
using System.Collections.Generic;

using JetBrains.Annotations;

using Guard;

using Galmeria.CadInterop.Objects.Primitives;

namespace Galmeria.CadInterop.Services;

[PublicAPI]
public readonly struct MonitorData
{
	public MonitorData(PointHistory pointHistory, CadPoint3D osnappedPoint, [NotNull] IReadOnlyList<ObjectId> pickedEntities)
	{
		Guard.ThrowIf.Argument.IsNull(pickedEntities);
		
		PointHistory = pointHistory;
		_osnappedPoint = osnappedPoint;
		PickedEntities = pickedEntities;
	}

	public PointHistory PointHistory { get; }

	[NotNull]
	public IReadOnlyList<ObjectId> PickedEntities { get; }

	[MustUseReturnValue]
	public bool TryGetOsnappedPointIfSnaped(out CadPoint3D osnappedPoint)
	{
		// Gripped takes precedence over Osnapped: with both flags set, the method returns false
		// and osnappedPoint stays default.
		osnappedPoint = default;
		if (PointHistory.HasFlag(PointHistory.Gripped))
		{
			return false;
		}

		if (PointHistory.HasFlag(PointHistory.Osnapped))
		{
			osnappedPoint = _osnappedPoint;
			return true;
		}

		return false;
	}

	private readonly CadPoint3D _osnappedPoint;
}
