/*
 * Lists the standard plot scale types, with ScaleToFit first so it takes the value zero.
 */
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives.PlotSettings;

/// <summary>Standard scale type enumerator.</summary>
[PublicAPI]
public enum StdScaleType
{
    /// <summary>Scale to fit.</summary>
    ScaleToFit, K1128In1Ft, K164In1Ft, K132In1Ft, K116In1Ft, K332In1Ft, K18In1Ft, K316In1Ft, K14In1Ft, K38In1Ft, K12In1Ft,
    K34In1Ft, K1In1Ft, K3In1Ft, K6In1Ft, K1Ft1Ft, K11, K12, K14, K15, K18, K110, K116, K120, K130, K140, K150, K1100, K21,
    /// <summary>
    /// Values follow declaration order, so adding a member in the middle shifts every later value.
    /// </summary>
    K41, K81, K101, K1001, K10001, K1And12In1Ft
}
