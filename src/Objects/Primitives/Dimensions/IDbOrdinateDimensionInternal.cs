using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives.Dimensions;

/// <summary>
/// The host-side <see cref="IDbOrdinateDimension"/> as the library sees it: the public contract plus the open state of the object.
/// </summary>
internal interface IDbOrdinateDimensionInternal : IDbOrdinateDimension, ICadDbObjectInternal
{
}
