using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives.Images;

/// <summary>Resolution unit for the modelling space.</summary>
[PublicAPI]
public enum Units
{
    /// <summary>NONE              No unit specified.</summary>
    None,

    /// <summary>MM                Millimetre.</summary>
    Millimeter,

    /// <summary>CM                Centimetre.</summary>
    Centimeter,

    /// <summary>M                 Meter.</summary>
    Meter,

    /// <summary>KM                Kilometre.</summary>
    Kilometer,

    /// <summary>INCH              Inch.</summary>
    Inch,

    /// <summary>FOOT              Foot.</summary>
    Foot,

    /// <summary>YARD              Yard.</summary>
    Yard,

    /// <summary>MILE              Mile.</summary>
    Mile,

    /// <summary>MICROINCH         Microinch.</summary>
    Microinches,

    /// <summary>MIL               Mil.</summary>
    Mils,

    /// <summary>ANGSTROM          Angstrom.</summary>
    Angstroms,

    /// <summary>NANOMETER         Nanometer.</summary>
    Nanometers,

    /// <summary>MICRON            Micron.</summary>
    Microns,
        
    /// <summary>DECIMETER         Decimeter.</summary>
    Decimeters,

    /// <summary>DEKAMETER         Dekameter.</summary>
    Dekameters,

    /// <summary>HECTOMETER        Hectometer.</summary>
    Hectometers,

    /// <summary>GIGAMETER         Gigameter.</summary>
    Gigameters,

    /// <summary>ASTRONOMICAL      Astronomical Unit.</summary>
    Astronomical,

    /// <summary>LIGHTYEAR         Light year.</summary>
    LightYears,

    /// <summary>PARSEC            Parsec.</summary>
    Parsecs
}
