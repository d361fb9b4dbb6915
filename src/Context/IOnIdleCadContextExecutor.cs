using JetBrains.Annotations;

namespace Galmeria.CadInterop.Context;

/// <summary>
/// Runs actions on the CAD thread when the host is idle.
/// </summary>
[PublicAPI]
public interface IOnIdleCadContextExecutor : ICadContextExecutor;
