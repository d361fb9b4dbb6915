/*
 * Wraps a user IGlyph for native callbacks. SetLocation and SubViewportDraw each build a new
 * CadEnvironment from the internal provider, pass it to the glyph with their arguments and dispose
 * it afterwards. An exception from the glyph goes to the application's unhandled-exception handler
 * and is rethrown only when the handler does not accept it; otherwise the call just returns.
 * NativeInstance can only be set, and it stores the native pointer.
 */
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;
using System;
using Nanosoft.Common.Logging;

namespace Galmeria.CadInterop.CustomOsnapMode;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal sealed class GlyphInternal
{
    [NotNull]
    private readonly CadEnvironmentInternalProvider _environmentInternalProvider;
    [NotNull]
    private readonly IGlyph _glyph;
    [NotNull]
    private readonly ILogger _logger;

    private IntPtr _nativeInstance;

    internal GlyphInternal([NotNull] CadEnvironmentInternalProvider environmentInternalProvider, [NotNull] IGlyph glyph, [NotNull] ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(environmentInternalProvider);
        Guard.ThrowIf.Argument.IsNull(glyph);
        Guard.ThrowIf.Argument.IsNull(logger);
        _environmentInternalProvider = environmentInternalProvider;
        _glyph = glyph;
        _logger = logger;
    }

    internal IntPtr NativeInstance
    {
        set => _nativeInstance = value;
    }

#region Обертки методов.
    internal void SetLocation(CadPoint3D point)
    {
        try
        {
            using var env = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);
            _glyph.SetLocation(env, point);
        }
        catch (Exception e)
        {
            if (!CadApplication.OnUnhandledException(this, e))
            {
                throw;
            }
        }
    }
    
    internal void SubViewportDraw([NotNull] IGiViewportDraw viewportDraw)
    {
        // The null check sits outside the try, so a null draw target throws straight to the caller
        // without reaching the unhandled-exception handler.
        Guard.ThrowIf.Argument.IsNull(viewportDraw);
        try
        {
            using var env = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);
            _glyph.SubViewportDraw(env, viewportDraw);
        }
        catch (Exception e)
        {
            if (!CadApplication.OnUnhandledException(this, e))
            {
                throw;
            }
        }
    }
#endregion
}
