using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives.Dimensions;

/// <summary>
/// The host-side <see cref="IDbRotatedDimension"/> as the library sees it: the public contract plus the open state of the object.
/// </summary>
internal interface IDbRotatedDimensionInternal : IDbRotatedDimension, ICadDbObjectInternal
{
}
