namespace Galmeria.CadInterop.Reactors.ApplicationReactors;

/// <summary>
/// Registers the quit reactors of add-ins; implemented by the library's dispatcher.
/// </summary>
internal interface IQuitReactorRegistrator : IApplicationReactorRegistrator<IQuitReactor>;
