/*
 * Immutable record of an application's name, version, icon and build version, all stored as
 * strings that must be non-null.
 */
using JetBrains.Annotations;
using Guard;

namespace Galmeria.CadInterop.Services
{
    [PublicAPI]
    public sealed class ApplicationInformation
    {
        public ApplicationInformation(
            [NotNull] string name,
            [NotNull] string version,
            [NotNull] string icon,
            [NotNull] string buildVersion)
        {
            // Only null is rejected, so empty strings are accepted.
            Guard.ThrowIf.Argument.IsNull(name, nameof(name));
            Guard.ThrowIf.Argument.IsNull(version, nameof(version));
            Guard.ThrowIf.Argument.IsNull(icon, nameof(icon));
            Guard.ThrowIf.Argument.IsNull(buildVersion, nameof(buildVersion));

            Name = name;
            Version = version;
            // BuildVersion is assigned before Icon, unlike the parameter order. Each line only
            // stores a value, so the order has no effect.
            BuildVersion = buildVersion;
            Icon = icon;
        }

        [NotNull]
        public string Name { get; }

        [NotNull]
        public string Version { get; }

        [NotNull]
        public string Icon { get; }

        [NotNull]
        public string BuildVersion { get; }
    }
}
