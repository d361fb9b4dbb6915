/*
 * Public ref-struct facade that offers callers only Registrate and Unregistrate; each one rejects
 * a null reactor and forwards to the internal registrator. Because it is a ref struct it cannot be
 * boxed or kept on the heap, and its Dispose does nothing.
 */
using JetBrains.Annotations;

using Guard;

namespace Galmeria.CadInterop.Reactors.ApplicationReactors;

[PublicAPI]
public readonly ref struct DocManagerReactorRegistrator
{
    [NotNull]
    private readonly IDocManagerReactorRegistrator _docManagerReactorRegistrator;

    internal DocManagerReactorRegistrator([NotNull] IDocManagerReactorRegistrator docManagerReactorRegistrator)
    {
        ThrowIf.Argument.IsNull(docManagerReactorRegistrator, nameof(docManagerReactorRegistrator));

        _docManagerReactorRegistrator = docManagerReactorRegistrator;
    }

    public void Registrate([NotNull] IDocManagerReactor reactor)
    {
        ThrowIf.Argument.IsNull(reactor, nameof(reactor));

        _docManagerReactorRegistrator.Registrate(reactor);
    }

    public void Unregistrate([NotNull] IDocManagerReactor reactor)
    {
        ThrowIf.Argument.IsNull(reactor, nameof(reactor));

        _docManagerReactorRegistrator.Unregistrate(reactor);
    }

    /// <summary>
    /// Empty because the wrapper holds nothing to release; the wrapped registrator manages its own
    /// lifetime.
    /// </summary>
    internal void Dispose()
    { }
}
