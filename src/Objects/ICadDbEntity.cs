#region Usings


using JetBrains.Annotations;

using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Reactors.ObjectReactors;

#endregion

namespace Galmeria.CadInterop.Objects;

/// <summary>
/// Entity-level properties on top of ICadDbObject. Setters that take doSubentities apply to
/// sub-entities too unless false is passed.
/// </summary>
[PublicAPI]
public interface ICadDbEntity : ICadDbObject, ICadDbObjectReadOnly
{
    #region Public Methods

    ObjectId BlockId();

    Color Color();

    void SetColor(Color color);

    Transparency Transparency();

    void SetTransparency(Transparency transparency);

    [NotNull]
    string PlotStyleName();

    PlotStyleNameType GetPlotStyleNameId(ObjectId id);

    void SetPlotStyleName([NotNull] string newName, bool doSubentities = true);

    void SetPlotStyleName(PlotStyleNameType type, ObjectId newId, bool doSubentities = true);

    [NotNull]
    string Layer();

    ObjectId LayerId();

    /// <summary>
    /// allowHiddenLayer must be true to assign a hidden layer.
    /// </summary>
    void SetLayer([NotNull] string newVal, bool doSubentities = true, bool allowHiddenLayer = false);

    void SetLayer(ObjectId layerId, bool doSubEntities = true, bool allowHiddenLayer = false);

    [NotNull]
    string LineType();

    ObjectId LineTypeId();

    void SetLineType([NotNull] string newVal, bool doSubentities = true);

    void SetLineType(ObjectId newVal, bool doSubentities = true);

    [NotNull]
    string Material();

    ObjectId MaterialId();

    void SetMaterial([NotNull] string newVal, bool doSubentities = true);

    void SetMaterial(ObjectId newVal, bool doSubentities = true);

    void SetVisualStyle(ObjectId visualStyleId, VisualStyleType vsType = VisualStyleType.Full, bool doSubentities = true);

    ObjectId VisualStyleId(VisualStyleType vsType = VisualStyleType.Full);

    IGiMapper GetMaterialMapper();

    void SetMaterialMapper(IGiMapper mapper, bool doSubentities = true);

    double LineTypeScale();

    void SetLineTypeScale(double newValue, bool doSubentities = true);

    Visibility Visibility();

    void SetVisibility(Visibility newVal, bool doSubentities = true);

    LineWeight LineWeight();

    void SetLineWeight(LineWeight newVal, bool doSubentities = true);

    CollisionType CollisionType();

    bool CastShadows();

    void SetCastShadows(bool newVal);

    bool ReceiveShadows();

    void SetReceiveShadows(bool newVal);

    void SetPropertiesFrom([NotNull] ICadDbEntity entity, bool doSubentities = true);

    #endregion

    #region Extents

    bool IsPlanar();

    /// <summary>
    /// plane is an out-style parameter, and planarity receives the classification.
    /// </summary>
    void GetPlane(CadPlane plane, Planarity planarity);

    #endregion

    /// <summary>
    /// The parameterless overload is separate from the one that takes a database argument.
    /// </summary>
    void SetDatabaseDefaults();

    void SetDatabaseDefaults([NotNull] CadDatabaseCookie database);

    /// <summary>
    ///     Returns the extents of the drawable (excluding transformation).
    /// </summary>
    [MustUseReturnValue, CanBeNull]
    DbExtents GetGeomExtents();

    /// <summary>
    /// Returns the grip points of entity.
    /// </summary>
    [MustUseReturnValue, NotNull]
    CadPoint3D[] GetGripPoints();

    /// <summary>
    /// Returns the osnap points of entity.
    /// </summary>
    [MustUseReturnValue, NotNull]
    CadPoint3D[] GetOsnapPoints(OsnapMode osnapMode, GsMarker gsSelectionMark, CadPoint3D pickPoint, CadPoint3D lastPoint, CadMatrix3D viewXform);

    /// <summary>
    ///     Called by AutoCAD to gets the grip points of the object at the grip points with the specified indices.
    ///     The derived class should modifies the specified grip points with the given offset.
    /// </summary>
    /// <param name="indices">
    ///     Numbers of the grip points to be moved. The interpretation of the indices depends on the derived class.
    ///     Typically, the indices clearly map to a grip point.
    /// </param>
    /// <param name="offset">The offset from the grip points to the new locations.</param>
    void MoveGripPointsAt([NotNull] int[] indices, CadVector3D offset);

    /// <summary>
    /// Passing false allows the cached graphics to be reused.
    /// </summary>
    void RecordGraphicsModified(bool graphicsModified = true);
}
