/*
 * Holds the reactors registered for selection-set changes and passes each change to all of them.
 * AddReactor and RemoveReactor replace the field with a new ImmutableArray. A notification loop
 * that is already running keeps enumerating the array it started with, so a change made from
 * inside a callback applies from the next event. SelectionChanged builds one CadEnvironment per
 * event, shares it among the reactors and disposes it when the loop ends. Failures go to
 * CadApplication.OnUnhandledException and are rethrown only if that returns false.
 */
using System;
using System.Collections.Immutable;

using JetBrains.Annotations;

using Guard;
using Nanosoft.Common.Logging;
using Nanosoft.Scaffolding;

using Galmeria.CadInterop.Objects.Primitives;

namespace Galmeria.CadInterop.Reactors.SelectionSetReactor;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal sealed class SelectionSetReactorInternal : Disposable
{
	internal SelectionSetReactorInternal([NotNull] CadEnvironmentInternalProvider environmentInternalProvider, [NotNull] ILogger logger)
	{
		Guard.ThrowIf.Argument.IsNull(environmentInternalProvider);
		Guard.ThrowIf.Argument.IsNull(logger);
		
		_environmentInternalProvider = environmentInternalProvider;
		_logger = logger;
	}

	internal void AddReactor([NotNull] ISelectionSetReactor selectionSetReactor)
	{
		Guard.ThrowIf.Argument.IsNull(selectionSetReactor);
		ThrowIfDisposed();
		
		// Duplicates are kept: a reactor added twice is notified twice per event and needs two
		// removals.
		_selectionSetReactors = _selectionSetReactors.Add(selectionSetReactor);
	}

	internal void RemoveReactor([NotNull] ISelectionSetReactor selectionSetReactor)
	{
		Guard.ThrowIf.Argument.IsNull(selectionSetReactor);
		ThrowIfDisposed();
		
		// ImmutableArray.Remove returns the array unchanged when the item is missing, so this
		// check is what turns an unknown reactor into an error.
		if (!_selectionSetReactors.Contains(selectionSetReactor))
		{
			throw new ArgumentException("Inner collection has no current reactor");
		}
		
		_selectionSetReactors = _selectionSetReactors.Remove(selectionSetReactor);
	}
	
	/// <inheritdoc />
	protected override void FreeManagedResources() => _selectionSetReactors = _selectionSetReactors.Clear();
	
	internal void SelectionChanged(SelectionSet selectionSet, [NotNull] ICadDatabase database)
	{
		ThrowIfDisposed();
		// Returning here avoids building an environment when nobody listens; after disposal the
		// cleared list also ends up here.
		if (_selectionSetReactors.IsEmpty)
		{
			return;
		}

		try
		{
			using CadEnvironment environment = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, isCadContext: true);

			foreach (ISelectionSetReactor selectionSetReactor in _selectionSetReactors)
			{
				try
				{
					selectionSetReactor.SelectionChanged(environment, selectionSet, database.Id);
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
		catch (Exception ex)
		{
			// This outer handler also covers failures while creating or disposing the environment,
			// not only exceptions rethrown from the loop.
			if (!CadApplication.OnUnhandledException(this, ex))
			{
				throw;
			}
		}
	}

	[NotNull]
	private readonly CadEnvironmentInternalProvider _environmentInternalProvider;

	[NotNull]
	private readonly ILogger _logger;

	[ItemNotNull]
	private ImmutableArray<ISelectionSetReactor> _selectionSetReactors = ImmutableArray<ISelectionSetReactor>.Empty;
}
