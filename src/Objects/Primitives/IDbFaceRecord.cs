using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A face record of a polyface mesh: the indices of the vertices of one face.
/// </summary>
[PublicAPI]
public interface IDbFaceRecord : IDbVertex
{
}
