using JetBrains.Annotations;

namespace Galmeria.CadInterop.Context;

/// <summary>
/// Runs actions on the CAD thread through the host's dispatcher.
/// </summary>
[PublicAPI]
public interface IDispatcherCadContextExecutor : ICadContextExecutor;
