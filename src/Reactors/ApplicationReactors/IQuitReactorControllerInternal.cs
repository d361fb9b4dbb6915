namespace Galmeria.CadInterop.Reactors.ApplicationReactors;

/// <summary>
/// The host's controller handed to the reactors of one event and disposed after the last of them.
/// </summary>
internal interface IQuitReactorControllerInternal : IQuitReactorController, IDisposable;
