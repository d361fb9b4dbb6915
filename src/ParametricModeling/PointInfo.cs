/*
 * Pairs an identifier and a name with a single point, set once by the constructor and exposed
 * read-only.
 */
using Guard;
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.ParametricModeling;

[PublicAPI]
public sealed class PointInfo
{
	public PointInfo(Guid objectId, [NotNull] string name, CadPoint3D point)
	{
		Guard.ThrowIf.Argument.IsNull(name, nameof(name));

		ObjectId	= objectId;
		Name		= name;
		Point		= point;
	}

	public Guid ObjectId { get; }
	[NotNull] public string Name { get; }
	public CadPoint3D Point { get; }
}
