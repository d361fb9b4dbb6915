using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives.Images;

/// <summary>Event type indicating why an image was deleted.</summary>
[PublicAPI]
public enum DeleteImageEvent
{
    /// <summary>The image has been unloaded or detached from the image definition, or the file referenced by the image
    /// definition is not found.</summary>
    Unload = 1,

    /// <summary>The image has been erased.</summary>
    Erase
}
