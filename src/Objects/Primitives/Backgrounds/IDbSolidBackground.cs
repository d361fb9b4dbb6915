namespace Galmeria.CadInterop.Objects.Primitives.Backgrounds;

/// <summary>
/// Background filled with one color.
/// </summary>
[PublicAPI]
public interface IDbSolidBackground : IDbBackground
{
    /// <summary>
    ///     Gets and sets the solid background color
    /// </summary>
    Color ColorSolid { get; set; }
}
