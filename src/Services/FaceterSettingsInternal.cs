/*
 * Reads the two faceter deviation values from an IFaceterSettings, each time taking a fresh
 * CadEnvironment from the provider and passing it in.
 */
using Galmeria.CadInterop.CadInteropPools;
using Galmeria.CadInterop.Objects.Primitives;

namespace Galmeria.CadInterop.Services;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal sealed class FaceterSettingsInternal {
  [NotNull]
  private readonly IFaceterSettings _faceterSettings;

  [NotNull]
  private readonly CadEnvironmentProvider _provider;

  /// <exclude />
  public FaceterSettingsInternal([NotNull] IFaceterSettings faceterSettings, [NotNull] CadEnvironmentProvider provider) {
    Guard.ThrowIf.Argument.IsNull(provider);
    Guard.ThrowIf.Argument.IsNull(faceterSettings);
    _faceterSettings = faceterSettings;
    _provider = provider;
  }

  /// <exclude />
  public double GetFaceterDevSurface() {
    using CadEnvironment environment = _provider.Provide();
    // The using declaration disposes the environment when the method returns, after the value is
    // read, so each environment serves exactly one read.
    return _faceterSettings.GetFaceterDevSurface(environment);
  }

  /// <exclude />
  public double GetFaceterDevNormal() {
    using CadEnvironment environment = _provider.Provide();
    return _faceterSettings.GetFaceterDevNormal(environment);
  }
}
