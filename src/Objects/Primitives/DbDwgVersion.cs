/*
 * Numbers drawing file versions in declaration order from DhlMc00 = 0, so Dhl1027 is 31. DhlNewest
 * and DhlCurrent alias that value, while DhlUnknown and DhlMax sit at fixed values far above it.
 */
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

[PublicAPI]
public enum DbDwgVersion
{
    DhlMc00 = 0,
    DhlAc12,
    DhlAc140,
    DhlAc150,
    DhlAc220,
    DhlAc210,
    DhlAc221,
    DhlAc222,
    Dhl1001,
    Dhl1002,
    Dhl1003,
    Dhl1004,
    Dhl1005,
    Dhl1006,
    Dhl1007,
    Dhl1008,
    Dhl1009,
    Dhl1010,
    Dhl1011,
    Dhl1012,
    Dhl1013,
    Dhl1014,
    Dhl1500,
    Dhl1015,
    Dhl1800A,
    Dhl1800,
    Dhl2100A,
    Dhl1021,
    Dhl2400A,
    Dhl1024,
    Dhl2700A,
    Dhl1027,
    /// <summary>
    /// The three names share the value 31, so turning 31 back into a name cannot tell them apart.
    /// </summary>
    DhlNewest = Dhl1027,
    DhlCurrent = Dhl1027,
    DhlUnknown = 0x7ffe,
    DhlMax = 0x7fff
}
