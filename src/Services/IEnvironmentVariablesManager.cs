/*
 * Internal get and set contract for two settings: a legacy code search flag and the support file
 * search paths, passed as one non-null string.
 */
using JetBrains.Annotations;

#nullable enable
namespace Galmeria.CadInterop.Services
{
  [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
  internal interface IEnvironmentVariablesManager
  {
    [MustUseReturnValue]
    bool LegacyCodeSearch();

    void SetLegacyCodeSearch(bool value);

    void SetSupportFileSearchPaths([NotNull] string paths);

    [NotNull]
    string GetSupportFileSearchPaths();
  }
}
