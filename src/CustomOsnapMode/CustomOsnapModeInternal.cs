/*
 * Holds one registered custom snap mode: the user's ICustomOsnapMode together with its info and
 * glyph wrappers and the snap and entity descriptors, all of which the constructor requires to be
 * non-null. Name and Tooltip read the user object. When the user object throws, they pass the
 * exception to the application's unhandled-exception handler, returning an empty string if it is
 * handled and rethrowing otherwise. NativeInstance can only be set, and it stores the native
 * pointer.
 */
using JetBrains.Annotations;
using System;

namespace Galmeria.CadInterop.CustomOsnapMode;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal sealed class CustomOsnapModeInternal
{
    [NotNull]
    private readonly ICustomOsnapMode _customOsnapMode;
    
    private IntPtr _nativeInstance;

    internal CustomOsnapModeInternal([NotNull] ICustomOsnapMode customOsnapMode, [NotNull] CustomOsnapInfoInternal customOsnapInfoInternal, 
                                            [NotNull] GlyphInternal glyphInternal, [NotNull] CadObjectDescriptor osnapDescriptor, [NotNull] CadObjectDescriptor entityDescriptor)
    {
        // All guards run before any assignment, so a null argument throws before a single field is
        // set.
        Guard.ThrowIf.Argument.IsNull(entityDescriptor);
        Guard.ThrowIf.Argument.IsNull(osnapDescriptor);
        Guard.ThrowIf.Argument.IsNull(customOsnapMode);
        Guard.ThrowIf.Argument.IsNull(customOsnapInfoInternal);
        Guard.ThrowIf.Argument.IsNull(glyphInternal);
        _customOsnapMode = customOsnapMode;
        CustomOsnapInfoInternal = customOsnapInfoInternal;
        GlyphInternal = glyphInternal;
        OsnapDescriptor = osnapDescriptor;
        EntityDescriptor = entityDescriptor;
    }

    [NotNull]
    internal CadObjectDescriptor OsnapDescriptor{ get; }
    [NotNull]
    internal CadObjectDescriptor EntityDescriptor { get; }

#region Свойства.
    [NotNull]
    internal string Name
    {
        get
        {
            try
            {
                return _customOsnapMode.Name;
            }
            catch (Exception e)
            {
                if (!CadApplication.OnUnhandledException(this, e))
                {
                    throw;
                }
                // The fallback is an empty string, never null, which matches the NotNull on Name
                // when the handler accepts the error.
                return string.Empty;
            }
        }
    }

    [NotNull]
    internal string Tooltip
    {
        get
        {
            try
            {
                return _customOsnapMode.Tooltip;
            }
            catch (Exception e)
            {
                if (!CadApplication.OnUnhandledException(this, e))
                {
                    throw;
                }
                // This is the same fallback as Name: an empty string when the handler accepts the
                // error.
                return string.Empty;
            }
        }
    }

    [NotNull]
    internal CustomOsnapInfoInternal CustomOsnapInfoInternal { get; }
    [NotNull]
    internal GlyphInternal GlyphInternal { get; }

    internal IntPtr NativeInstance
    {
        set => _nativeInstance = value;
    }
#endregion
}
