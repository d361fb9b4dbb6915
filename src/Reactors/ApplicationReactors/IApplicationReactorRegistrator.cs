using JetBrains.Annotations;

namespace Galmeria.CadInterop.Reactors.ApplicationReactors;

/// <summary>Registers and unregisters application reactors.</summary>
/// <typeparam name="T">The reactor type.</typeparam>
[PublicAPI]
public interface IApplicationReactorRegistrator<in T> where T : class, IApplicationReactor
{
    /// <summary>Registers the reactor.</summary>
    /// <param name="reactor">The reactor.</param>
    void Registrate([NotNull] T reactor);

    /// <summary>Unregisters the reactor.</summary>
    /// <param name="reactor">The reactor.</param>
    void Unregistrate([NotNull] T reactor);
}
