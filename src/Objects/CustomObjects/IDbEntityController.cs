#region Usings

using System;
using JetBrains.Annotations;

using Galmeria.CadInterop.Objects.Primitives;


using IDisposable = System.IDisposable;

#endregion

namespace Galmeria.CadInterop.Objects.CustomObjects;

/// <summary>
/// Controller behind a custom entity. Its members mirror ICadDbEntity and forward to the native
/// object.
/// </summary>
[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IDbEntityController : IDbObjectController, INativeObjectHolder
{
    #region  Public Methods
    /// <summary>
    /// Returns the extents of the drawable (excluding transformation).
    /// </summary>
    [NotNull, MustUseReturnValue]
    DbExtents GetGeomExtents();

    /// <summary>
    /// Returns the grip points of entity.
    /// </summary>
    [NotNull, MustUseReturnValue]
    CadPoint3D[] GetGripPoints();

    /// <summary>
    /// Returns the osnap points of entity.
    /// </summary>
    [NotNull, MustUseReturnValue]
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
    [UsedImplicitly]
    void MoveGripPointsAt([NotNull] int[] indices, CadVector3D offset);

    /// <summary>
    ///     Records that the graphics for this object have been modified, which triggers BlockTableRecord.Swap to happen.
    /// </summary>
    /// <param name="graphicsModified">If true, then the object should be re-rendered when it is displayed; if false it may be cached.</param>
    [UsedImplicitly]
    void RecordGraphicsModified(bool graphicsModified = true);

    Color Color();

    void SetColor(Color color);

    void SetTransparency(Transparency transparency);

    [UsedImplicitly]
    ObjectId LayerId();

    [UsedImplicitly]
    [NotNull]
    string Layer();

    [UsedImplicitly]
    void SetLayer(ObjectId layerId, bool doSubEntities = true, bool allowHiddenLayer = false);


    [UsedImplicitly]
    void SetLayer(string layerName, bool doSubEntities = true, bool allowHiddenLayer = false);

    LineWeight LineWeight();

    void SetLineWeight(LineWeight lineWeight, bool doSubEntities = true);
    #endregion
}

/// <summary>
/// Open and lifetime operations behind custom objects; WasOpened and Close should be called in
/// pairs.
/// </summary>
internal interface IDbObjectController : INativeObjectHolder
{
    #region Instance members

    ObjectId ObjectId { get; }

    bool IsOpen { get; }

    int OpenCount { get; }

    [NotNull]
    CadDatabaseCookie GetDatabase();

    void WasOpened();

    void Close();

    ObjectId OwnerId();

    void AssertReadEnabled();

    [UsedImplicitly]
    void AssertWriteEnabled(bool autoUndo = true, bool recordModified = true);

    void Erase(bool erasing);

    bool IsErased();

    /// <summary>
    /// Returns whether the request was applied.
    /// </summary>
    [UsedImplicitly]
    bool TryDisableUndoRecording(bool disable);

    bool IsAProxy();
    #endregion
}
