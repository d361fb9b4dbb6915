/*
 * Stores an identifier, a name, an origin point and two direction vectors as a plane, each fixed
 * once by the primary constructor.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Guard;

namespace Galmeria.CadInterop.ParametricModeling;

[PublicAPI]
public sealed class WorkPlane(Guid objectId, [NotNull] string name, CadPoint3D origin, CadVector3D axis1, CadVector3D axis2)
{
    public Guid ObjectId { get; } = objectId;
    [NotNull]
    public string Name { get; } = ThrowIf.Argument.IsNull(name);

    public CadPoint3D Origin { get; } = origin;

    /// <summary>
    /// Neither axis is normalized or checked against the other.
    /// </summary>
    public CadVector3D Axis1 { get; } = axis1;

    public CadVector3D Axis2 { get; } = axis2;
}
