/*
 * Public filter contract: ProcessInputPoint takes the environment and non-null parameters, and it
 * must return a non-null InputPointFilterResult.
 */
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;

#nullable enable
namespace Galmeria.CadInterop.Reactors.InputPointFiltering
{
  [PublicAPI]
  public interface IInputPointFilter
  {
    [NotNull]
    InputPointFilterResult ProcessInputPoint(
      CadEnvironment cadEnvironment,
      [NotNull] InputPointFilterParameters inputPointFilterParameters);
  }
}
