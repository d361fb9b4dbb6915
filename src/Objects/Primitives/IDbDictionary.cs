using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A dictionary of the host database: objects kept by name.
/// </summary>
[PublicAPI]
public interface IDbDictionary : ICadDbObject
{
}
