using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// An ellipse or elliptical arc entity of the host.
/// </summary>
[PublicAPI]
public interface IDbEllipse : IDbCurve
{
}
