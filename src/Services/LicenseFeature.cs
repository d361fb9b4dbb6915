/*
 * Immutable pair of a name and a version string, each rejected when null at construction.
 */
namespace Galmeria.CadInterop.Services;

[PublicAPI]
public sealed class LicenseFeature {
  public LicenseFeature([NotNull] string name, [NotNull] string version) {
    Guard.ThrowIf.Argument.IsNull(name);
    Guard.ThrowIf.Argument.IsNull(version);
    Name = name;
    Version = version;
  }

  [NotNull]
  public string Name { get; }

  [NotNull]
  public string Version { get; }
}
