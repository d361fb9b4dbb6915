/*
 * Internal accessor for two environment settings: a legacy code-search flag with getter and
 * setter, and support-file search paths.
 */
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Services;

internal interface IEnvironmentVariablesManagerInternal
{
    [MustUseReturnValue]
    bool LegacyCodeSearch();

    void SetLegacyCodeSearch(bool value);

    void SetSupportFileSearchPath([NotNull] string path);

    [NotNull]
    string GetSupportFileSearchPaths();
}
