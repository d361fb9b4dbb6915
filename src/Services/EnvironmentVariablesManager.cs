/*
 * Wraps an IEnvironmentVariablesManager to read and set a legacy code search flag and to read or
 * extend the support file search paths, which are stored as one semicolon-separated string.
 */
namespace Galmeria.CadInterop.Services;

[PublicAPI]
public readonly ref struct EnvironmentVariablesManager {
  [NotNull]
  private readonly IEnvironmentVariablesManager _manager;

  /// <exclude/>
  internal EnvironmentVariablesManager([NotNull] IEnvironmentVariablesManager manager) {
    Guard.ThrowIf.Argument.IsNull(manager);
    _manager = manager;
  }

  [MustUseReturnValue]
  public bool LegacyCodeSearch() => _manager.LegacyCodeSearch();

  public void SetLegacyCodeSearch(bool value) => _manager.SetLegacyCodeSearch(value);

  /// <summary>
  /// Adds the specified path to the support file search paths.
  /// </summary>
  /// <param name="path"/>
  public void AddSupportFileSearchPath(string path) {
    Guard.ThrowIf.Argument.IsNull(path);
    string allPaths = _manager.GetSupportFileSearchPaths();
    // Empty segments are dropped, and the set compares case-sensitively, so "C:\A" and "c:\a"
    // count as different paths.
    HashSet<string> paths = allPaths.Split(';', StringSplitOptions.RemoveEmptyEntries).ToHashSet();
    Guard.ThrowIf.Variable.IsNull(paths);
    if (paths.Contains(path) == false) {
      // Appends to the stored string as is: "A;B" plus "C" gives "A;B;C".
      string newPath = $"{allPaths};{path}";
      _manager.SetSupportFileSearchPaths(newPath);
    }
  }

  /// <summary>
  /// Gets the support file search paths.
  /// </summary>
  /// <returns/>
  [NotNull]
  [ItemNotNull]
  [MustUseReturnValue]
  public IReadOnlyList<string> GetSupportFileSearchPaths() {
    string[] paths = _manager.GetSupportFileSearchPaths().Split(';', StringSplitOptions.RemoveEmptyEntries);
    Guard.ThrowIf.Variable.IsNull(paths);
    return paths;
  }

  /// <exclude/>
  internal void Dispose() {
  }
}
