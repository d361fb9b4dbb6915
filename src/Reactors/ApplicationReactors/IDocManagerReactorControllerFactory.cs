using JetBrains.Annotations;

namespace Galmeria.CadInterop.Reactors.ApplicationReactors;

/// <summary>Factory of document manager reactor controllers.</summary>
internal interface IDocManagerReactorControllerFactory
{
    /// <summary>Creates a new controller.</summary>
    /// <returns>The controller.</returns>
    [NotNull]
    IDocManagerReactorControllerInternal Create();
}
