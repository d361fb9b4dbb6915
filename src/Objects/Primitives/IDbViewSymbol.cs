using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A view symbol entity of the host: the common base of detail and section symbols.
/// </summary>
[PublicAPI]
public interface IDbViewSymbol : ICadDbEntity
{
}
