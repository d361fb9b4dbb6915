/*
 * Extends the read-only database object contract with the operations that change an object:
 * ownership, the extension dictionary, changes of open mode, closing, erasing, handing over or
 * swapping identity, and undo control.
 */
#region Usings

using JetBrains.Annotations;

using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Reactors;
using Galmeria.CadInterop.Reactors.ObjectReactors;
using IDisposable = System.IDisposable;

#endregion

namespace Galmeria.CadInterop.Objects;

[PublicAPI]
public interface ICadDbObject : ICadDbObjectReadOnly
{
    #region Instance members

    void SetOwnerId(ObjectId objId);

    void CreateExtensionDictionary();

    void ReleaseExtensionDictionary();

    void UpgradeOpen();

    void DowngradeOpen();

    void Close();

    void Erase(bool erasing = true);

    /// <summary>
    /// By default HandOverTo keeps XData and the extension dictionary, while SwapIdWith by default
    /// swaps neither.
    /// </summary>
    void HandOverTo([NotNull] ICadDbObject newObject, bool keepXData = true, bool keepExtDict = true);

    void SwapIdWith(ObjectId otherId, bool swapXData = false, bool swapExtDict = false);

    void AssertWriteEnabled(bool autoUndo = true, bool recordModified = true);

    [NotNull]
    UndoRecordingCookie DisableUndoRecording();

    [NotNull]
    IDbFiler UndoFiler();

    void SetOdDbObjectIdsInFlux();

    bool HasSaveVersionOverride();

    void SetHasSaveVersionOverride(bool bSetIt);
    #endregion
}
