/*
 * Internal database registry contract: databases and their object ids are added through the Add
 * methods and removed by id, and TryProvide looks a database up by CadDatabaseId or by ObjectId.
 * The registration members are marked UsedImplicitly, so the analyzer does not report them as
 * unused.
 */
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;

#nullable enable
namespace Galmeria.CadInterop.Services
{
  internal interface ICadDatabaseProviderInternal
  {
    /// <summary>
    /// The contract annotation means a true result guarantees a non-null database; on false it may
    /// be null.
    /// </summary>
    [MustUseReturnValue]
    [ContractAnnotation("=> false; => true, database:notnull")]
    bool TryProvide([NotNull] CadDatabaseId id, [CanBeNull] out ICadDatabase database);

    [MustUseReturnValue]
    [ContractAnnotation("=> false; => true, database:notnull")]
    bool TryProvide(ObjectId id, [CanBeNull] out ICadDatabase database);

    [UsedImplicitly]
    void AddDatabase([NotNull] ICadDatabase database);

    [UsedImplicitly]
    void RemoveDatabase([NotNull] CadDatabaseId id);

    [UsedImplicitly]
    void AddObjectIdsFromDatabase([NotNull] ICadDatabase database);

    [UsedImplicitly]
    void AddObjectId([NotNull] CadDatabaseId databaseId, ObjectId objectId);
  }
}
