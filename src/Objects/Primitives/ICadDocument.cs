/*
 * Internal contract for an open drawing document. It gives the document's file name, title, lock
 * state, database and input managers, and lets callers lock, unlock, close and activate it.
 */
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

internal interface ICadDocument
{
    void WasClosed();
    [NotNull]
    string FileName { get; }
    /// <summary>
    /// MyLockMode takes no argument; LockMode below takes an includeMyLocks switch instead.
    /// </summary>
    DocLockMode MyLockMode { get; }
    [NotNull]
    string DocTitle { get; set; }
    bool IsReadOnly { get; }
    bool IsQuiescent { get; }
    [NotNull]
    ICadDatabase Database { get; }
    [NotNull]
    IInputPointManager InputPointManager { get; }
    [NotNull]
    ISelectionSetManager SelectionSetManager { get; }
    /// <summary>
    /// Lock defaults to Write mode, no command name and prompt on; Unlock is its counterpart.
    /// </summary>
    void Lock(DocLockMode docLockMode = DocLockMode.Write,
        [CanBeNull] string commandName = null,
        bool prompt = true);
    void Unlock();
    void Close();
    void Activate();
    /// <summary>
    /// includeMyLocks defaults to false.
    /// </summary>
    DocLockMode LockMode(bool includeMyLocks = false);
    void FlushGraphics();
}
