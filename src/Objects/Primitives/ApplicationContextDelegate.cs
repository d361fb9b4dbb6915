/*
 * Declares a Cdecl callback that takes an ApplicationState, so it can be marshalled to a native
 * function pointer.
 */
#region Usings

using System.Runtime.InteropServices;

using JetBrains.Annotations;

#endregion

namespace Galmeria.CadInterop.Objects.Primitives;

[UnmanagedFunctionPointer(CallingConvention.Cdecl), PublicAPI]
public delegate void ApplicationContextDelegate(ApplicationState state);
