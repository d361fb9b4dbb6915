using System;
using System.Collections.Generic;
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.ParametricModeling;

/// <summary>Internal interface for manipulation of parametric 3D parts.</summary>
[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface IMc3DPartsManipulator
{
    /// <summary>Saves the 3D part entity to a byte array.</summary>
    /// <param name="entityId">The id of the entity.</param>
    /// <param name="data">The saved data.</param>
    /// <param name="color">The color of the entity.</param>
    /// <param name="transparency">The transparency of the entity.</param>
    /// <param name="importResult">The result of the operation.</param>
    /// <returns>True on success.</returns>
    [MustUseReturnValue]
    [ContractAnnotation("=> true, data : notnull; => false, data : null")]
    [ContractAnnotation("=> true, importResult : notnull; => false, importResult : null")]
    Boolean Save3DPartToBytes(ObjectId entityId, out Byte[] data, out Color color, out Transparency transparency,
        out ParametricModelingImportResult importResult);

    /// <summary>Restores the 3D part from a byte array into a new block table record.</summary>
    /// <param name="data">The saved data.</param>
    /// <param name="blockTableRecordId">The id of the created block table record.</param>
    /// <param name="importResult">The result of the operation.</param>
    /// <returns>True on success.</returns>
    [MustUseReturnValue]
    [ContractAnnotation("=> true, importResult: notnull; => false, importResult: null")]
    Boolean Restore3DPartFromBytes([NotNull] Byte[] data, out ObjectId blockTableRecordId,
        out ParametricModelingImportResult importResult);

    /// <summary>Restores the 3D part from a byte array into the given block table record.</summary>
    /// <param name="data">The saved data.</param>
    /// <param name="blockTableRecordId">The id of the block table record.</param>
    /// <param name="importResult">The result of the operation.</param>
    /// <returns>True on success.</returns>
    [MustUseReturnValue]
    [ContractAnnotation("=> true, importResult: notnull; => false, importResult: null")]
    Boolean Restore3DPartFromBytes([NotNull] Byte[] data, ObjectId blockTableRecordId,
        out ParametricModelingImportResult importResult);

    /// <summary>Tries to get the variable of the part in the block table record.</summary>
    [MustUseReturnValue]
    [ContractAnnotation("=> true, variable : notnull; => false, variable : null")]
    Boolean TryGetVariable(ObjectId blockTableRecordId, Guid variableId, out Variable variable);

    /// <summary>Tries to set the expression of the variable of the part in the block table record.</summary>
    Boolean TrySetVariableExpression(ObjectId blockTableRecordId, Guid variableId, [NotNull] String expression);

    /// <summary>Tries to get the planar sketch by its id.</summary>
    [MustUseReturnValue]
    [ContractAnnotation("=> true, planarSketch : notnull; => false, planarSketch : null")]
    Boolean TryGetPlanarSketch(Guid sketchId, out PlanarSketch planarSketch);

    /// <summary>Gets the id of the first part in the block table record.</summary>
    [MustUseReturnValue]
    Guid GetFirstMcPartIdInBlockTableRecord(ObjectId blockTableRecordId);

    /// <summary>Converts the part id to the object id.</summary>
    [MustUseReturnValue]
    ObjectId ConvertId(Guid partId);

    /// <summary>Rebuilds the content of the part.</summary>
    void RebuildContent(Guid partId);

    /// <summary>Tries to convert the part to meshes.</summary>
    [MustUseReturnValue]
    [ContractAnnotation("=> true, meshes : notnull; => false, meshes : null")]
    Boolean TryConvertToMeshes(Guid partId, [ItemNotNull] out IReadOnlyList<Mesh> meshes);

    /// <summary>Gets the geometric extents of the part.</summary>
    [MustUseReturnValue]
    [NotNull]
    DbExtents GetGeomExtents(Guid partId);

    /// <summary>Gets the grip points of the part.</summary>
    [MustUseReturnValue]
    [NotNull]
    CadPoint3D[] GetGripPoints(Guid partId);

    /// <summary>Gets the object snap points of the part.</summary>
    [MustUseReturnValue]
    [NotNull]
    CadPoint3D[] GetOsnapPoints(Guid partId, OsnapMode osnapMode, GsMarker gsSelectionMark, CadPoint3D pickPoint,
        CadPoint3D lastPoint, CadMatrix3D viewXform);

    /// <summary>Tries to get the surface area of the part.</summary>
    [MustUseReturnValue]
    Boolean TryGetSurfaceArea(Guid partId, out Double area);

    /// <summary>Draws the part.</summary>
    void WorldDraw([NotNull] IGiWorldDraw giWorldDraw, Guid partId);
}
