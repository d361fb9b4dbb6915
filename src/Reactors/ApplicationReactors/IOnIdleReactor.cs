/*
 * Application reactor contract that pairs a yes/no NeedToReact query with an OnIdle callback
 * receiving the CAD environment.
 */
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;

#nullable enable
namespace Galmeria.CadInterop.Reactors.ApplicationReactors
{
  [PublicAPI]
  public interface IOnIdleReactor : IApplicationReactor
  {
    bool NeedToReact();

    void OnIdle(CadEnvironment environment);
  }
}
