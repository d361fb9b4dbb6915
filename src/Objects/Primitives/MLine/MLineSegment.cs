using JetBrains.Annotations;
using ThrowIf = Guard.ThrowIf;

namespace Galmeria.CadInterop.Objects.Primitives.MLine;

/// <summary>
/// Сегмент мультилинии.
/// </summary>
[PublicAPI]
public sealed class MLineSegment
{
    /// <summary>
    /// Both arrays must be non-null and are stored without copying; their lengths are not checked.
    /// </summary>
    public MLineSegment([NotNull] double[] areaFillParams, [NotNull] double[] segParams)
    {
        ThrowIf.Argument.IsNull(areaFillParams);
        ThrowIf.Argument.IsNull(segParams);

        AreaFillParams = areaFillParams;
        SegParams = segParams;
    }

    /// <summary>
    /// Параметры заливки области.
    /// </summary>
    public double[] AreaFillParams { get; }

    /// <summary>
    /// Параметры сегмента.
    /// </summary>
    public double[] SegParams { get; }
}
