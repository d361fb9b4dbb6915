using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// The host-side <see cref="IDbBlockTable"/> as the library sees it: the public contract plus the open state of the object.
/// </summary>
internal interface IDbBlockTableInternal : IDbBlockTable, ICadDbObjectInternal
{
}
