/*
 * Declares a contract for exposing the native pointer behind a managed wrapper.
 */
using System;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects
{
	[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
	internal interface INativeObjectWrapper
	{
		IntPtr NativeInstance { get; }
	}
}
