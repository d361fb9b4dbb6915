/*
 * Keeps the view reactors behind IViewReactorManager and forwards view updates and view-set
 * changes to each of them in registration order. Registration replaces the ImmutableArray field,
 * so a loop already running is not affected by changes made during a callback. A reactor's
 * exception goes to CadApplication.OnUnhandledException; if that returns false, the exception is
 * rethrown and the remaining reactors are not called.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;

using JetBrains.Annotations;

using Guard;
using Nanosoft.Scaffolding;

using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Services;

namespace Galmeria.CadInterop.Reactors.ViewReactor;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal sealed class ViewReactorInternal : Disposable, IViewReactorManager
{
	public void AddViewReactor(IViewReactor viewReactor)
	{
		Guard.ThrowIf.Argument.IsNull(viewReactor);
		ThrowIfDisposed();
		
		_viewReactors = _viewReactors.Add(viewReactor);
	}

	public void RemoveViewReactor(IViewReactor viewReactor)
	{
		Guard.ThrowIf.Argument.IsNull(viewReactor);
		ThrowIfDisposed();
		
		if (!_viewReactors.Contains(viewReactor))
		{
			throw new ArgumentException("Inner collection has no current reactor");
		}
		
		_viewReactors = _viewReactors.Remove(viewReactor);
	}
	
	/// <inheritdoc />
	protected override void FreeManagedResources() => _viewReactors = _viewReactors.Clear();

	/// <summary>
	/// Unlike the registration methods, this does not check for disposal; after disposal the
	/// cleared list makes it return at the empty check.
	/// </summary>
	internal void ViewUpdated([NotNull] CadDocumentCookie documentCookie, ViewProps viewProps)
	{
		Guard.ThrowIf.Argument.IsNull(documentCookie);

		if (_viewReactors.IsEmpty)
		{
			return;
		}

		foreach (IViewReactor viewReactor in _viewReactors)
		{
			try
			{
				viewReactor.ViewUpdated(documentCookie, viewProps);
			}
			catch (Exception ex)
			{
				if (!CadApplication.OnUnhandledException(this, ex))
				{
					throw;
				}
			}
		}
	}

	internal void ViewsSetChanged([NotNull] CadDocumentCookie documentCookie, [NotNull] IReadOnlySet<nuint> newViewIds)
	{
		// The same newViewIds instance is handed to every reactor in turn.
		Guard.ThrowIf.Argument.IsNull(newViewIds);
		Guard.ThrowIf.Argument.IsNull(documentCookie);

		if (_viewReactors.IsEmpty)
		{
			return;
		}

		foreach (IViewReactor viewReactor in _viewReactors)
		{
			try
			{
				viewReactor.ViewsSetChanged(documentCookie, newViewIds);
			}
			catch (Exception ex)
			{
				if (!CadApplication.OnUnhandledException(this, ex))
				{
					throw;
				}
			}
		}
	}

	[ItemNotNull]
	private ImmutableArray<IViewReactor> _viewReactors = ImmutableArray<IViewReactor>.Empty;
}
