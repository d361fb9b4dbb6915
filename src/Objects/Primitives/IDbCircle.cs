using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// A circle entity of the host.
/// </summary>
[PublicAPI]
public interface IDbCircle : IDbCurve
{
}
