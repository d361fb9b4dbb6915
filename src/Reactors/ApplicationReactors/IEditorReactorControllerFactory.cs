/*
 * An internal factory contract whose Create method is annotated as never returning a null
 * controller.
 */
namespace Galmeria.CadInterop.Reactors.ApplicationReactors
{
#region using...

using JetBrains.Annotations;

#endregion

internal interface IEditorReactorControllerFactory
{
	[NotNull]
	IEditorReactorControllerInternal Create();
}
}
