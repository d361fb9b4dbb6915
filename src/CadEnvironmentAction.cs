using JetBrains.Annotations;

namespace Galmeria.CadInterop;

/// <summary>
/// An action that runs with an environment made for the time of the call.
/// </summary>
[PublicAPI]
public delegate void CadEnvironmentAction(CadEnvironment cadEnvironment);

/// <summary>
/// Calls one reactor with an environment made for the time of the call.
/// </summary>
[PublicAPI]
public delegate void CadEnvironmentAction<in TReactor>(CadEnvironment cadEnvironment, TReactor reactor);

/// <summary>
/// Calls one reactor with an environment and one argument.
/// </summary>
[PublicAPI]
public delegate void CadEnvironmentAction<in TReactor, in T1>(CadEnvironment cadEnvironment, TReactor reactor, T1 arg1);

/// <summary>
/// Calls one reactor with an environment and two arguments.
/// </summary>
[PublicAPI]
public delegate void CadEnvironmentAction<in TReactor, in T1, in T2>(CadEnvironment cadEnvironment, TReactor reactor, T1 arg1, T2 arg2);
