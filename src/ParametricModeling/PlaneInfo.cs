/*
 * Bundles an identifier, a name, an origin point, two vectors and two corner points. The
 * constructor sets them once and get-only properties expose them.
 */
using Guard;
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.ParametricModeling;

[PublicAPI]
public sealed class PlaneInfo
{
	public PlaneInfo(Guid objectId, [NotNull] string name,
		CadPoint3D origin, CadVector3D axis1, CadVector3D axis2,
		CadPoint3D boundRectCorner1, CadPoint3D boundRectCorner2)
	{
		// Only the name goes through the guard; the Guid, points and vectors are stored exactly as
		// passed.
		Guard.ThrowIf.Argument.IsNull(name, nameof(name));

		ObjectId			= objectId;
		Name				= name;
		Origin				= origin;
		Axis1				= axis1;
		Axis2				= axis2;
		BoundRectCorner1	= boundRectCorner1;
		BoundRectCorner2	= boundRectCorner2;
	}

	public Guid ObjectId { get; }
	[NotNull] public string Name { get; }
	public CadPoint3D Origin { get; }
	public CadVector3D Axis1 { get; }
	public CadVector3D Axis2 { get; }
	public CadPoint3D BoundRectCorner1 { get; }
	public CadPoint3D BoundRectCorner2 { get; }
}
