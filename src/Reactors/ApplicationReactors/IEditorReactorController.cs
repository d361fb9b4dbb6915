/*
 * A public contract with a single Veto operation that takes no arguments.
 */
namespace Galmeria.CadInterop.Reactors.ApplicationReactors
{
using JetBrains.Annotations;

[PublicAPI]
public interface IEditorReactorController
{
	void Veto();
}
}
