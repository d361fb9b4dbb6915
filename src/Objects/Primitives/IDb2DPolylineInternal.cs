using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// The host-side <see cref="IDb2DPolyline"/> as the library sees it: the public contract plus the open state of the object.
/// </summary>
internal interface IDb2DPolylineInternal : IDb2DPolyline, ICadDbObjectInternal
{
}
