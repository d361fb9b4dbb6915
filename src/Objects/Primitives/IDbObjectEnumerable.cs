using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A sequence of the ids of host database objects, such as the entities of a block table record or the vertices of a polyline.
/// </summary>
[PublicAPI]
public interface IDbObjectEnumerable : IEnumerable<ObjectId>
{
}
