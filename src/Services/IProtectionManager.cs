/*
 * Internal licensing contract: InitializeLicense takes application information plus product and
 * BIM license features, and it reports a bool.
 */
using JetBrains.Annotations;

#nullable enable
namespace Galmeria.CadInterop.Services
{
  [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
  internal interface IProtectionManager
  {
    bool InitializeLicense(
      [NotNull] ApplicationInformation applicationInformation,
      [NotNull] LicenseFeature productFeatures,
      [NotNull] LicenseFeature bimFeature);
  }
}
