/*
 * Keeps a managed entity reachable through a GCHandle whose pointer, read from EntityPtr, is
 * handed to native code, which calls WantRegenCallback with it to ask whether the entity wants
 * regeneration. Disposing frees the handle.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Galmeria.CadInterop.Objects.Primitives;
using Nanosoft.Scaffolding;

namespace Galmeria.CadInterop.Objects.CustomObjects;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal sealed class CadDbEntityDelegates : Disposable
{
	private readonly GCHandle _gcHandle;

	internal static unsafe delegate* unmanaged[Cdecl] <void*, ViewProps, int> WantRegenCallbackPtr
	{
		get;
	} = &WantRegenCallback;

	[UnmanagedCallersOnly(CallConvs = [typeof(CallConvCdecl)])]
	private static unsafe int WantRegenCallback(void* entityPointer, ViewProps viewProps)
	{
		var entityPtr = new IntPtr(entityPointer);
		Guard.ThrowIf.Variable.IsIntPtrZero(entityPtr, nameof(entityPtr));

		// The pointer must come from EntityPtr of an undisposed instance; the handle's target is
		// cast back to the entity.
		var entity = (CadDbEntityBase)GCHandle.FromIntPtr(entityPtr).Target!;
		// Native callers receive an int rather than a bool: true becomes 1, false 0.
		return entity.WantRegenInternal(viewProps)
			? 1
			: 0;
	}

	internal CadDbEntityDelegates([NotNull] CadDbEntityBase entity)
	{
		Guard.ThrowIf.Argument.IsNull(entity);

		_gcHandle = GCHandle.Alloc(entity);
	}

	internal nint EntityPtr
	{
		get
		{
			ThrowIfDisposed();
			return GCHandle.ToIntPtr(_gcHandle);
		}
	}

	/// <summary>
	/// After this, pointers already read from EntityPtr no longer resolve to the entity.
	/// </summary>
	protected override void FreeManagedResources() => _gcHandle.Free();
}
