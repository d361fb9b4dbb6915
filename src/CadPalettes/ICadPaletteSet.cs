using JetBrains.Annotations;

namespace Galmeria.CadInterop.CadPalettes;

/// <summary>
/// A palette set that the host made.
/// </summary>
[PublicAPI]
public interface ICadPaletteSet;
