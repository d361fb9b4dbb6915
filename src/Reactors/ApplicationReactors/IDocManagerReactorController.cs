using JetBrains.Annotations;

namespace Galmeria.CadInterop.Reactors.ApplicationReactors;

/// <summary>Controller passed to document manager reactors.</summary>
[PublicAPI]
public interface IDocManagerReactorController
{
    /// <summary>Vetoes the current operation.</summary>
    void Veto();
}
