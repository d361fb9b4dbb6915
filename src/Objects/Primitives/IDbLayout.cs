using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A layout (paper space sheet) of the host database.
/// </summary>
[PublicAPI]
public interface IDbLayout : ICadDbObject
{
}
