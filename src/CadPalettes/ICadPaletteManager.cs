using JetBrains.Annotations;

namespace Galmeria.CadInterop.CadPalettes;

/// <summary>
/// The host's palette-set factory.
/// </summary>
internal interface ICadPaletteManager
{
	[NotNull]
	ICadPaletteSet CreatePaletteSet([NotNull] string name, [NotNull] CadPaletteSetParameters parameters);
}
