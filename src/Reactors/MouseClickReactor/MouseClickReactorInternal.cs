/*
 * Keeps an immutable list of click reactors. On each click it builds one CAD environment and hands
 * it to every registered reactor in registration order, and disposing clears the list.
 */
#region Usings

using System.Collections.Immutable;
using JetBrains.Annotations;
using Nanosoft.Common.Logging;
using Nanosoft.Scaffolding;

using static Guard.ThrowIf;

#endregion

namespace Galmeria.CadInterop.Reactors.MouseClickReactor;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal sealed class MouseClickReactorInternal : Disposable
{
    /// <summary>
    /// The field is replaced as a whole on add and remove, so a foreach in progress keeps iterating
    /// its own snapshot even if a reactor changes the list.
    /// </summary>
    [ItemNotNull]
    private ImmutableArray<IMouseClickReactor> _mouseClickReactors = ImmutableArray<IMouseClickReactor>.Empty;

    [NotNull]
    private readonly ILogger _logger;

    [NotNull]
    private readonly CadEnvironmentInternalProvider _environmentInternalProvider;


    public MouseClickReactorInternal(
        [NotNull] CadEnvironmentInternalProvider environmentInternalProvider,
        [NotNull] ILogger logger
    )
    {
        Argument.IsNull(environmentInternalProvider);
        Argument.IsNull(logger);

        _environmentInternalProvider = environmentInternalProvider;
        _logger = logger;
    }

    internal void AddMouseClickReactor([NotNull] IMouseClickReactor mouseClickReactor)
    {
        _mouseClickReactors = _mouseClickReactors.Add(mouseClickReactor);
    }

    internal void RemoveMouseClickReactor([NotNull] IMouseClickReactor mouseClickReactor)
    {
        // Remove drops only the first equal entry, so a reactor added twice needs two removals,
        // and removing an absent reactor changes nothing.
        _mouseClickReactors = _mouseClickReactors.Remove(mouseClickReactor);
    }

    internal void OnMouseClicked()
    {
        // The environment is disposed once the reactors return; a throwing reactor also skips the
        // ones after it.
        using var cadEnvironment = new CadEnvironment(
            _environmentInternalProvider.CadEnvironment
            , _logger
            , isCadContext: true
        );
        foreach (var reactor in _mouseClickReactors) reactor.OnMouseClicked(cadEnvironment);
    }


    protected override void FreeManagedResources()
    {
        _mouseClickReactors = _mouseClickReactors.Clear();
    }
}
