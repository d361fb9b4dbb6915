using JetBrains.Annotations;

namespace Galmeria.CadInterop.Reactors.ApplicationReactors;

/// <summary>
/// Marks a reactor to application-wide events.
/// </summary>
[PublicAPI]
public interface IApplicationReactor;
