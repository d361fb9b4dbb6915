using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A circular arc entity of the host.
/// </summary>
[PublicAPI]
public interface IDbArc : IDbCurve
{
}
