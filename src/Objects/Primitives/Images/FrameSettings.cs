using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives.Images;

/// <summary>Defines the types of image border visibility.</summary>
[PublicAPI]
public enum FrameSettings
{
    /// <summary>Invalid.</summary>
    Invalid,

    /// <summary>Do not display the image border, overriding any IsFrameDisplayed() setting on individual images.</summary>
    Off,

    /// <summary>Display the image border above the image, overriding any IsFrameDisplayed() setting on individual images.</summary>
    Above,

    /// <summary>Display the image border below the image, overriding any IsFrameDisplayed() setting on individual images.</summary>
    Below,

    /// <summary>Display the image border on screen but not on plots, overriding any IsFrameDisplayed() setting on individual images.</summary>
    OnNoPlot
}
