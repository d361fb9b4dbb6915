/*
 * Stack-only facade that forwards adding and removing view reactors to an IViewReactorManager. It
 * does no argument checks of its own, so validation is whatever the wrapped manager does.
 */
using JetBrains.Annotations;

using Guard;

using Galmeria.CadInterop.Reactors.ViewReactor;

namespace Galmeria.CadInterop.Services;

[PublicAPI]
public readonly ref struct ViewReactorManager
{
	internal ViewReactorManager([NotNull] IViewReactorManager viewReactorManager)
	{
		Guard.ThrowIf.Argument.IsNull(viewReactorManager);

		_viewReactorManager = viewReactorManager;
	}
	
	public void AddViewReactor([NotNull] IViewReactor reactor) => _viewReactorManager.AddViewReactor(reactor);

	public void RemoveViewReactor([NotNull] IViewReactor reactor) => _viewReactorManager.RemoveViewReactor(reactor);

	[NotNull]
	private readonly IViewReactorManager _viewReactorManager;

	internal void Dispose()
	{
	}
}
