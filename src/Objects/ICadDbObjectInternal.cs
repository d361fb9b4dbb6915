/*
 * Declares internal open-state tracking: whether the object is open, how many times, and a hook
 * that records an open.
 */
namespace Galmeria.CadInterop.Objects;

internal interface ICadDbObjectInternal
{
    #region Instance members

    bool IsOpen { get; }

    int OpenCount { get; }

    void WasOpened();
    #endregion
}
