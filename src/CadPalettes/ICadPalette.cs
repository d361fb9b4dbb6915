using JetBrains.Annotations;

namespace Galmeria.CadInterop.CadPalettes;

/// <summary>
/// A palette of a palette set.
/// </summary>
[PublicAPI]
public interface ICadPalette;
