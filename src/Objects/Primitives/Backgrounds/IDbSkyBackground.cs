namespace Galmeria.CadInterop.Objects.Primitives.Backgrounds;

/// <summary>
/// Sky background tied to a sun object through its id.
/// </summary>
[PublicAPI]
public interface IDbSkyBackground : IDbBackground
{
    /// <summary>
    ///     Gets and sets the sun ID for this background
    /// </summary>
    ObjectId SunId { get; set; }
}
