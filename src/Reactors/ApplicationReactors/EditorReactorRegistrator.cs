/*
 * Public stack-only wrapper that rejects null reactors and then forwards registration and removal
 * to an internal registrator. As a ref struct it cannot be kept on the heap or captured by
 * lambdas, and its Dispose does nothing.
 */
using JetBrains.Annotations;
using Guard;

namespace Galmeria.CadInterop.Reactors.ApplicationReactors;

[PublicAPI]
public readonly ref struct EditorReactorRegistrator
{
    [NotNull]
    private readonly IEditorReactorRegistrator _editorReactorRegistrator;

    internal EditorReactorRegistrator([NotNull] IEditorReactorRegistrator editorReactorRegistrator)
    {
        Guard.ThrowIf.Argument.IsNull(editorReactorRegistrator);

        _editorReactorRegistrator = editorReactorRegistrator;
    }

    public void Registrate([NotNull] IEditorReactor reactor)
    {
        Guard.ThrowIf.Argument.IsNull(reactor);

        _editorReactorRegistrator.Registrate(reactor);
    }

    public void Unregistrate([NotNull] IEditorReactor reactor)
    {
        Guard.ThrowIf.Argument.IsNull(reactor);

        _editorReactorRegistrator.Unregistrate(reactor);
    }

    internal void Dispose()
    {
        // should be empty
    }
}
