/*
 * Bridges a native snap-point request to a user ICustomOsnapInfo. GetOsnapPoints builds a new
 * CadEnvironment from the internal provider and returns the points the user code computes. An
 * exception from that code goes to the application's unhandled-exception handler; when the handler
 * accepts it, the method returns an empty array instead of rethrowing. NativeInstance can only be
 * set, and it stores the native pointer.
 */
using Galmeria.CadInterop.Objects.CustomObjects;
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;
using System;
using Nanosoft.Common.Logging;

namespace Galmeria.CadInterop.CustomOsnapMode;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal sealed class CustomOsnapInfoInternal
{
    [NotNull]
    private readonly CadEnvironmentInternalProvider _environmentInternalProvider;
    [NotNull]
    private readonly ICustomOsnapInfo _customOsnapInfo;
    [NotNull]
    private readonly ILogger _logger;

    private IntPtr _nativeInstance;
    
    internal CustomOsnapInfoInternal([NotNull] CadEnvironmentInternalProvider environmentInternalProvider, [NotNull] ICustomOsnapInfo customOsnapInfo, [NotNull] ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(environmentInternalProvider);
        Guard.ThrowIf.Argument.IsNull(customOsnapInfo);
        Guard.ThrowIf.Argument.IsNull(logger);
        _environmentInternalProvider = environmentInternalProvider;
        _customOsnapInfo = customOsnapInfo;
        _logger = logger;
    }
#region Обертки методов.
    [NotNull]
    internal CadPoint3D[] GetOsnapPoints([NotNull] CadDbEntityBase pickedObject, GsMarker gsSelectionMark,
                                                CadPoint3D pickPoint, CadPoint3D lastPoint, CadMatrix3D viewXform)
    {
        Guard.ThrowIf.Argument.IsNull(pickedObject);
        try
        {
            // The environment is created inside the try, so a failure while building it takes the
            // same handled path as a failure in user code, and it is disposed before the catch
            // runs.
            using var env = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true);
            return _customOsnapInfo.GetOsnapPoints(env, pickedObject, gsSelectionMark, pickPoint, lastPoint, viewXform);
        }
        catch (Exception e)
        {
            if (!CadApplication.OnUnhandledException(this, e))
            {
                throw;
            }

            // Returning an empty array, never null, keeps the NotNull return contract when the
            // handler accepts the error.
            return new CadPoint3D[] { };
        }
    }
#endregion
#region Свойства.
    internal IntPtr NativeInstance
    {
        set => _nativeInstance = value;
    }
#endregion
}
