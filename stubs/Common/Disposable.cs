// Stand-in for the maker's common library (Scaffolding): only the members the library calls.
namespace Nanosoft.Scaffolding;

/// <summary>
/// Base of the library's disposable parts: the first Dispose frees managed, then unmanaged
/// resources; a second Dispose does nothing.
/// </summary>
public abstract class Disposable : IDisposable
{
	public bool IsDisposed { get; private set; }

	public void Dispose()
	{
		if (IsDisposed)
			return;
		IsDisposed = true;
		FreeManagedResources();
		FreeUnmanagedResources();
		GC.SuppressFinalize(this);
	}

	protected void ThrowIfDisposed()
	{
		ObjectDisposedException.ThrowIf(IsDisposed, this);
	}

	protected virtual void FreeManagedResources()
	{
	}

	protected virtual void FreeUnmanagedResources()
	{
	}
}
