/*
 * Public reactor contract with a begin and an end quiescent-state callback, each receiving only
 * the CadEnvironment.
 */
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;

#nullable enable
namespace Galmeria.CadInterop.Reactors.InputContextReactors
{
  [PublicAPI]
  public interface IInputContextReactor
  {
    void BeginQuiescentState(CadEnvironment cadEnvironment);

    void EndQuiescentState(CadEnvironment cadEnvironment);
  }
}
