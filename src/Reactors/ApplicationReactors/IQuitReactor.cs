/*
 * Application reactor called when quitting begins; it is handed a non-null controller that exposes
 * Veto.
 */
using JetBrains.Annotations;

#nullable enable
namespace Galmeria.CadInterop.Reactors.ApplicationReactors
{
  [PublicAPI]
  public interface IQuitReactor : IApplicationReactor
  {
    void BeginQuit([NotNull] IQuitReactorController quitReactorController);
  }
}
