/*
 * Public handle passed to quit reactors; its single member is Veto.
 */
using JetBrains.Annotations;

#nullable enable
namespace Galmeria.CadInterop.Reactors.ApplicationReactors
{
  [PublicAPI]
  public interface IQuitReactorController
  {
    void Veto();
  }
}
