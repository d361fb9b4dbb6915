/*
 * Public stack-only wrapper that rejects null quit reactors and then forwards registration and
 * removal to an internal registrator. Any error for removing an unknown reactor comes from that
 * registrator. As a ref struct it cannot be kept on the heap, and its Dispose does nothing.
 */
using JetBrains.Annotations;
using Guard;

namespace Galmeria.CadInterop.Reactors.ApplicationReactors;

[PublicAPI]
public readonly ref struct QuitReactorRegistrator
{
    [NotNull]
    private readonly IQuitReactorRegistrator _quitReactorRegistratorInternal;

    internal QuitReactorRegistrator([NotNull] IQuitReactorRegistrator quitReactorRegistratorInternal)
    {
        Guard.ThrowIf.Argument.IsNull(quitReactorRegistratorInternal);

        _quitReactorRegistratorInternal = quitReactorRegistratorInternal;
    }

    public void Registrate([NotNull] IQuitReactor reactor)
    {
        Guard.ThrowIf.Argument.IsNull(reactor);

        _quitReactorRegistratorInternal.Registrate(reactor);
    }

    public void Unregistrate([NotNull] IQuitReactor reactor)
    {
        Guard.ThrowIf.Argument.IsNull(reactor);

        _quitReactorRegistratorInternal.Unregistrate(reactor);
    }

    internal void Dispose()
    {
        // should be empty
    }
}
