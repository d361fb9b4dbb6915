/*
 * Public settings contract that supplies two faceting double values, each computed for a given
 * CadEnvironment.
 */
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;

#nullable enable
namespace Galmeria.CadInterop.Services
{
  [PublicAPI]
  public interface IFaceterSettings
  {
    double GetFaceterDevSurface(CadEnvironment environment);

    double GetFaceterDevNormal(CadEnvironment environment);
  }
}
