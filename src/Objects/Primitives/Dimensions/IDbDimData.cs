namespace Galmeria.CadInterop.Objects.Primitives.Dimensions;

/// <summary>
/// Per-dimension data holding flags, app data and the value and string override callbacks.
/// </summary>
[PublicAPI]
public interface IDbDimData
{
    /// <summary>
    ///     Returns the Dimension entity storing this object.
    /// </summary>
    [JetBrains.Annotations.NotNull]
    IDbDimension Dimension { get; set; }

    /// <summary>
    ///     Stores the owner object id. This is mostly used by the Override Object.
    /// </summary>
    ObjectId OwnerId { get; set; }

    /// <summary>
    ///     Stores the dim data flags. Represented as a bit field
    /// </summary>
    uint BitFlags { get; set; }

    /// <summary>
    ///     Returns true if this object stores the focus information.
    /// </summary>
    bool IsDimFocal { get; set; }

    /// <summary>
    ///     Returns true if the object stores information about if the object is editable in place.
    /// </summary>
    bool IsDimEditable { get; set; }

    /// <summary>
    ///     Returns true if the object is invisible
    /// </summary>
    bool IsDimInvisible { get; set; }

    /// <summary>
    ///     Returns true when the value is zero, and dimensionValue text is empty.
    /// </summary>
    bool IsDimHideIfValueIsZero { get; set; }

    /// <summary>
    ///     Returns the application data
    /// </summary>
    nint AppData { get; set; }

    /// <summary>
    ///     Function used to over-ride AcDbDimStyleTableRecord::setDimValue.
    /// </summary>
    /// <remarks>Use null to reset</remarks>
    [JetBrains.Annotations.NotNull]
    DimDataSetValueDelegate DimValueFunc { get; set; }

    /// <summary>
    ///     Function used to over-ride AcDbDimStyleTableRecord::setDimCustomString.
    /// </summary>
    /// <remarks>Use null to reset</remarks>
    [JetBrains.Annotations.NotNull]
    DimDataSetCustomStringDelegate CustomStringFunc { get; set; }

    /// <summary>
    ///     Returns true if the result is resultant
    /// </summary>
    bool IsDimResultantLength { get; set; }

    /// <summary>
    ///     Returns true if the result is resultant
    /// </summary>
    bool IsDimDeltaLength { get; set; }

    /// <summary>
    ///     Returns true if the result is resultant
    /// </summary>
    bool IsDimResultantAngle { get; set; }

    /// <summary>
    ///     Returns true if the result is resultant
    /// </summary>
    bool IsDimDeltaAngle { get; set; }

    /// <summary>
    ///     Returns true if the result is resultant
    /// </summary>
    bool IsDimRadius { get; set; }

    /// <summary>
    ///     Returns true if physical dimValue is not modified
    /// </summary>
    bool IsCustomDimValue { get; set; }

    /// <summary>
    ///     Returns true if the dimension is constrained
    /// </summary>
    bool IsConstrained { get; set; }

    /// <summary>
    ///     Returns true if this object must use its own custom string function in AcDbDimStyleTableRecord.
    /// </summary>
    bool IsCustomString { get; set; }
}
