/*
 * Defines a callback contract whose single method receives a non-null IGsView.
 */
namespace Galmeria.CadInterop.Objects
{
  using JetBrains.Annotations;

  using Galmeria.CadInterop.Objects.Primitives;

  [PublicAPI]
  public interface IViewReactor
  {
    void ViewUpdated([NotNull] IGsView gsView);
  }
}
