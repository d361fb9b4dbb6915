using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// The host-side <see cref="IDbDictionary"/> as the library sees it: the public contract plus the open state of the object.
/// </summary>
internal interface IDbDictionaryInternal : IDbDictionary, ICadDbObjectInternal
{
    void SetAt([NotNull] string key, [NotNull] ICadDbObject value);
}
