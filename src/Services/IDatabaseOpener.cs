/*
 * Public operations that move between database cookies, document cookies, identifiers and files:
 * finding a database's document, reading a file into a temporary database, opening or creating by
 * path, and writing a database out.
 */
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Services
{
    [PublicAPI]
    public interface IDatabaseOpener
    {
        /// <summary>
        /// May return null, so callers check the result before use.
        /// </summary>
        [MustUseReturnValue]
        [CanBeNull]
        CadDocumentCookie Document(
            [NotNull]
            CadDatabaseCookie database);

        /// <summary>
        /// On false the out database is null, and on true it is non-null.
        /// </summary>
        [MustUseReturnValue]
        [ContractAnnotation("=> true, database : notnull; => false, database : null")]
        bool TryReadDatabase(
            [NotNull]
            string filePath,
            out TemporaryDatabase? database);

        [MustUseReturnValue]
        [NotNull]
        CadDatabaseId OpenOrCreateDatabase(
            [NotNull]
            string path);

        void WriteDatabase(
            [NotNull]
            CadDatabaseCookie database,
            [NotNull]
            string path);
    }
}
