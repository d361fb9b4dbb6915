namespace Galmeria.CadInterop.Commands;

/// <summary>
/// The host's command manager.
/// </summary>
internal interface ICadCommandManager;
