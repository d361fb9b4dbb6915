/*
 * Declares the read-only queries on a database object: its database, owner, handle and extension
 * dictionary; status flags for erasure, open mode, modification and notification; read and notify
 * assertions; and its reactors. It builds on IGiDrawable, so every database object is also
 * drawable.
 */
#region Usings

using JetBrains.Annotations;

using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Reactors;
using Galmeria.CadInterop.Reactors.ObjectReactors;

#endregion

namespace Galmeria.CadInterop.Objects;

[PublicAPI]
public interface ICadDbObjectReadOnly : IGiDrawable
{
    #region Instance members

    [NotNull]
    CadDatabaseCookie GetDatabase();

    ObjectId OwnerId();

    DbHandle Handle();

    ObjectId ExtensionDictionary();

    bool IsEraseStatusToggled();

    bool IsErased();

    bool IsReadEnabled();

    bool IsWriteEnabled();

    bool IsNotifyEnabled();

    bool IsModified();

    bool IsModifiedXData();

    bool IsModifiedGraphics();

    bool IsNewObject();

    bool IsNotifying();

    bool IsUndoing();

    bool IsCanceling();

    bool IsReallyClosing();

    bool IsTransactionResident();

    bool IsAProxy();

    void AssertReadEnabled();

    void AssertNotifyEnabled();

    bool HasPersistentReactor(ObjectId objId);

    [NotNull, ItemNotNull]
    IDbObjectReactor[] Reactors();

    bool IsAcDbObjectIdsInFlux();

    #endregion
}
