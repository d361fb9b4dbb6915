using JetBrains.Annotations;

namespace Galmeria.CadInterop.CadPalettes;

/// <summary>
/// What a palette set is created with.
/// </summary>
[PublicAPI]
public sealed class CadPaletteSetParameters;
