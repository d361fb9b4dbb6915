using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives.PlotSettings;

/// <summary>Plot rotation enumerator.</summary>
[PublicAPI]
public enum PlotRotation
{
    /// <summary>0 degrees.</summary>
    Degrees0,

    /// <summary>90 degrees.</summary>
    Degrees90,

    /// <summary>180 degrees.</summary>
    Degrees180,

    /// <summary>270 degrees.</summary>
    Degrees270
}
