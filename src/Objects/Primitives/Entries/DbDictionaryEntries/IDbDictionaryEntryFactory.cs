/*
 * Declares a factory for typed entries that are bound to a dictionary.
 */
using JetBrains.Annotations;


namespace Galmeria.CadInterop.Objects.Primitives.Entries.DbDictionaryEntries
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal interface IDbDictionaryEntryFactory
    {
        /// <summary>
        /// Both the dictionary and the key must be non-null, and the result is annotated as pure
        /// and non-null.
        /// </summary>
        [NotNull, Pure]
        IDbDictionaryEntry<T> Create<T>([NotNull] IDbDictionaryInternal dictionaryInternal, [NotNull] string key)
            where T : class, ICadDbObject;
    }
}
