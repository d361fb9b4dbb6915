/*
 * Wraps an input point manager and passes requests for the current entities-under-cursor data
 * through to it. This holds until the internal Dispose marks the cookie as used up, after which
 * each read throws ObjectDisposedException.
 */
#region Usings

using System;
using Galmeria.CadInterop.Services;
using JetBrains.Annotations;

using static Guard.ThrowIf;

#endregion

namespace Galmeria.CadInterop.Objects.Primitives;

[PublicAPI]
public class InputPointManagerCookie
{
    [NotNull]
    private readonly IInputPointManager _inputPointManager;

    private bool _disposed;


    internal InputPointManagerCookie(IInputPointManager inputPointManager)
    {
        Argument.IsNull(inputPointManager);

        _inputPointManager = inputPointManager;
    }


    private void ThrowIfDisposed()
    {
        if (_disposed)
            throw new ObjectDisposedException(GetType().FullName);
    }

    /// <summary>
    /// Only sets the flag, and the wrapped manager is left as it is.
    /// </summary>
    internal void Dispose()
    {
        _disposed = true;
    }


    public EntitiesUnderCursorMonitorData GetCurrentMonitorData()
    {
        ThrowIfDisposed();
        return _inputPointManager.GetCurrentMonitorData();
    }
}
