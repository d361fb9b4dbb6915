namespace Galmeria.CadInterop.Objects.Primitives.Dimensions;

/// <summary>
///     Represents a custom string function for a dimension.
///     Do not derive from this class.
/// </summary>
/// <param name="dimData">
///     Pointer to a AcDbDimData object
/// </param>
/// <param name="entity">
///     Pointer to a AcDbEntity object
/// </param>
/// <param name="customString">
///     The custom dimension text
/// </param>
/// <param name="offset">
///     Offset for drawing dimension text
/// </param>
/// <returns>
///     offset. The offset returned in the argument list should be returned.
/// </returns>
[PublicAPI]
public delegate CadVector3D DimDataSetCustomStringDelegate(
    [JetBrains.Annotations.NotNull] IDbDimData dimData,
    [JetBrains.Annotations.NotNull] ICadDbEntity entity,
    string customString,
    CadVector3D offset
);

/// <summary>
///     Represents a new dimension value function for a dimension.
///     Do not derive from this class.
/// </summary>
/// <param name="dimData">
///     Pointer to a AcDbDimData object
/// </param>
/// <param name="entity">
///     Pointer to a AcDbEntity object
/// </param>
/// <param name="value">
///     The custom dimension value.
/// </param>
/// <param name="offset">
///     Offset for drawing dimension text
/// </param>
/// <returns>
///     offset. The offset returned in the argument list should be returned.
/// </returns>
[PublicAPI]
public delegate CadVector3D DimDataSetValueDelegate(
    [JetBrains.Annotations.NotNull] IDbDimData dimData,
    [JetBrains.Annotations.NotNull] ICadDbEntity entity,
    double value,
    CadVector3D offset
);
