using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives.Hatch;

/// <summary>
/// The host-side <see cref="IDbHatch"/> as the library sees it: the public contract plus the open state of the object.
/// </summary>
internal interface IDbHatchInternal : IDbHatch, ICadDbObjectInternal
{
}
