/*
 * Pairs an identifier and a name with one 3D point, all fixed at construction and exposed
 * read-only.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Guard;

namespace Galmeria.CadInterop.ParametricModeling;

[PublicAPI]
public sealed class WorkPoint(Guid objectId, [NotNull] string name, CadPoint3D point)
{
    public Guid ObjectId { get; } = objectId;

    [NotNull]
    public string Name { get; } = ThrowIf.Argument.IsNull(name);
    public CadPoint3D Point { get; } = point;
}
