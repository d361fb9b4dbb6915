/*
 * Public stack-only facade that rejects a null idle reactor and then passes setup to an internal
 * registrator. ResetReactor forwards with no check of its own, and Dispose does nothing.
 */
using Galmeria.CadInterop.Services;
using JetBrains.Annotations;
using Guard;

namespace Galmeria.CadInterop.Reactors.ApplicationReactors;

[PublicAPI]
public readonly ref struct OnIdleReactorRegistrator
{
    [NotNull]
    // ReSharper disable once NotNullMemberIsNotInitialized
    private readonly IOnIdleReactorRegistrator _internalRegistrator;

    internal OnIdleReactorRegistrator([NotNull] IOnIdleReactorRegistrator internalRegistrator)
    {
        Guard.ThrowIf.Argument.IsNull(internalRegistrator);
        _internalRegistrator = internalRegistrator;
    }

    public void InitializeReactor([NotNull] IOnIdleReactor onIdleReactor)
    {
        Guard.ThrowIf.Argument.IsNull(onIdleReactor);

        _internalRegistrator.InitializeReactor(onIdleReactor);
    }

    public void ResetReactor()
    {
        _internalRegistrator.ResetReactor();
    }

    internal void Dispose()
    {
    }
}
