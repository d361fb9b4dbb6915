/*
 * Holds an identifier, a name, a direction vector and start and end points. The constructor sets
 * them once and get-only properties expose them, so an instance never changes.
 */
using Guard;
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.ParametricModeling;

[PublicAPI]
public sealed class AxisInfo
{
	public AxisInfo(Guid objectId, [NotNull] string name, CadVector3D direction, CadPoint3D start, CadPoint3D end)
	{
		Guard.ThrowIf.Argument.IsNull(name, nameof(name));

		ObjectId	= objectId;
		Name		= name;
		Direction	= direction;
		Start		= start;
		End			= end;
	}

	public Guid ObjectId { get; }
	[NotNull] public string Name { get; }
	public CadVector3D Direction { get; }
	public CadPoint3D Start { get; }
	public CadPoint3D End { get; }
}
