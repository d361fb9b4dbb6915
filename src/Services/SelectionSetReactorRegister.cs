/*
 * Registers selection-set reactors on the SelectionSetManager of the document passed in, so each
 * registration is tied to one document. The struct itself holds no state.
 */
using JetBrains.Annotations;

using Guard;

using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Reactors.SelectionSetReactor;

namespace Galmeria.CadInterop.Services;

[PublicAPI]
public readonly ref struct SelectionSetReactorRegister
{
	public void AddReactor([NotNull] CadDocumentCookie document, [NotNull] ISelectionSetReactor selectionSetReactor)
	{
		Guard.ThrowIf.Argument.IsNull(document);
		Guard.ThrowIf.Argument.IsNull(selectionSetReactor);

		document.SelectionSetManager.AddReactor(selectionSetReactor);
	}

	public void RemoveReactor([NotNull] CadDocumentCookie document, [NotNull] ISelectionSetReactor selectionSetReactor)
	{
		Guard.ThrowIf.Argument.IsNull(document);
		Guard.ThrowIf.Argument.IsNull(selectionSetReactor);

		document.SelectionSetManager.RemoveReactor(selectionSetReactor);
	}

	/// <summary>
	/// There are no fields, so there is nothing to release.
	/// </summary>
	internal void Dispose()
	{
		
	}
}
