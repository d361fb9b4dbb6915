namespace Galmeria.CadInterop.Reactors.ApplicationReactors;

/// <summary>
/// Registers the editor reactors of add-ins; implemented by the library's dispatcher.
/// </summary>
internal interface IEditorReactorRegistrator : IApplicationReactorRegistrator<IEditorReactor>;
