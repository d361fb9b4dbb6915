namespace Galmeria.CadInterop.Reactors.ApplicationReactors;

/// <summary>
/// Registers the document manager reactors of add-ins; implemented by the library's dispatcher.
/// </summary>
internal interface IDocManagerReactorRegistrator : IApplicationReactorRegistrator<IDocManagerReactor>;
