#region Usings

using JetBrains.Annotations;

using Galmeria.CadInterop.Objects.Primitives;

#endregion

namespace Galmeria.CadInterop.CustomOsnapMode;

  
/// <summary>
/// Snap marker. SetLocation must come first, because SubViewportDraw draws at the last location
/// that was set.
/// </summary>
[PublicAPI]
public interface IGlyph
{
    #region Public Methods

    /// <summary>
    /// Brings the glyph to the specified location.
    /// </summary>
    void SetLocation(CadEnvironment cadEnvironment, CadPoint3D point);

    /// <summary>
    /// Draws the glyph for the current frame.
    /// </summary>
    void SubViewportDraw(CadEnvironment cadEnvironment, [NotNull] IGiViewportDraw viewportDraw);
    #endregion
}
