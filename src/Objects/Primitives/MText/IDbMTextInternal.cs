using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives.MText;

/// <summary>
/// The host-side <see cref="IDbMText"/> as the library sees it: the public contract plus the open state of the object.
/// </summary>
internal interface IDbMTextInternal : IDbMText, ICadDbObjectInternal
{
}
