/*
 * Internal factory whose Create returns a non-null internal quit reactor controller.
 */
using JetBrains.Annotations;

#nullable enable
namespace Galmeria.CadInterop.Reactors.ApplicationReactors
{
  internal interface IQuitReactorControllerFactory
  {
    [NotNull]
    IQuitReactorControllerInternal Create();
  }
}
