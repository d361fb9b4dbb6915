/*
 * Internal factory for database objects, geometric entities, tables, records and vertices. Each
 * Create member returns a new object typed by an internal interface. Many come as an empty
 * overload and an overload filled from given geometry, while the generic and Type-based members
 * create by class. TryCreateMText is the only member marked as able to return null.
 */
using System;
using System.Collections.Generic;
using Galmeria.CadInterop.Objects.CustomObjects;
using Galmeria.CadInterop.Objects.Primitives.Dimensions;
using Galmeria.CadInterop.Objects.Primitives.Hatch;
using Galmeria.CadInterop.Objects.Primitives.MText;
using Galmeria.CadInterop.Objects.Primitives.PlotSettings;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface ICadPrimitivesFactoryInternal
{
    // Объекты
    [NotNull]
    T CreateObject<T>() where T : CadDbObjectBase;
    /// <summary>
    /// T is narrowed to CadDbEntityBase subclasses, where CreateObject accepts any CadDbObjectBase.
    /// </summary>
    [NotNull]
    T CreateEntity<T>() where T : CadDbEntityBase;
    /// <summary>
    /// Non-generic counterpart for a type known only at run time. Nothing limits the Type at
    /// compile time the way the generic constraint limits T.
    /// </summary>
    [NotNull]
    CadDbEntityBase CreateEntity([NotNull] Type type);
    // Примитивы
    [NotNull]
    IDbCircleInternal CreateCircle();
    /// <summary>
    /// Builds a circle from center, plane normal and radius; the parameterless overload leaves
    /// these unset.
    /// </summary>
    [NotNull]
    IDbCircleInternal CreateCircle(CadPoint3D center, CadVector3D normal, double radius);
    [NotNull]
    IDbEllipseInternal CreateEllipse();
    /// <summary>
    /// Takes a unit normal, a major axis vector, a radius ratio, and start and end angles.
    /// </summary>
    [NotNull]
    IDbEllipseInternal CreateEllipse(CadPoint3D center, CadVector3D unitNormal, CadVector3D majorAxis, double radiusRatio, double startAngle, double endAngle);
    [NotNull]
    IDbArcInternal CreateArc();
    [NotNull]
    IDbArcInternal CreateArc(CadPoint3D center, CadVector3D normal, double radius, double startAngle, double endAngle);
    /// <summary>
    /// This arc overload omits the normal and takes only center, radius and angles.
    /// </summary>
    [NotNull]
    IDbArcInternal CreateArc(CadPoint3D center, double radius, double startAngle, double endAngle);
    [NotNull]
    IDbLineInternal CreateLine();
    [NotNull]
    IDbLineInternal CreateLine(CadPoint3D start, CadPoint3D end);
    [NotNull]
    IDbSplineInternal CreateSpline();
    /// <summary>
    /// Builds a spline from control points, knots and weights with control point and knot
    /// tolerances; all three arrays must be non-null.
    /// </summary>
    [NotNull]
    IDbSplineInternal CreateSpline(int degree, bool rational, bool closed, bool periodic, [NotNull] CadPoint3D[] controlPoints, [NotNull] double[] knots,
        [NotNull] double[] weights, double controlPtTol, double knotTol);
    /// <summary>
    /// Builds a spline from fit points and start and end tangent arrays instead, with a knot
    /// parametrization, degree and fit tolerance.
    /// </summary>
    [NotNull]
    IDbSplineInternal CreateSpline([NotNull] CadPoint3D[] fitPoints, [NotNull] CadVector3D[] startTangent, [NotNull] CadVector3D[] endTangent,
        KnotParametrization knotParam, int degree, double fitTolerance);
    [NotNull]
    IDbPolylineInternal CreatePolyline();
    [NotNull]
    IDb2DPolylineInternal Create2DPolyline();
    /// <summary>
    /// Takes vertices, bulges and vertexIdentifiers arrays; bulges is the only one of these not
    /// marked NotNull.
    /// </summary>
    [NotNull]
    IDb2DPolylineInternal Create2DPolyline(Poly2DType type, [NotNull] CadPoint3D[] vertices, double elevation, bool closed, double defStartWidth,
        double defEndWidth, double[] bulges, [NotNull] int[] vertexIdentifiers);
    [NotNull]
    IDb3DPolylineInternal Create3DPolyline();
    /// <summary>
    /// A 3D polyline takes only a type, vertices and a closed flag, with no widths, bulges or
    /// elevation.
    /// </summary>
    [NotNull]
    IDb3DPolylineInternal Create3DPolyline(Poly3DType type, [NotNull] CadPoint3D[] vertices, bool closed);
    [NotNull]
    IDb3DSolidInternal Create3DSolid();
    [NotNull]
    IDbTextInternal CreateText();
    /// <summary>
    /// The style is passed as an ObjectId, so it must already exist in a database.
    /// </summary>
    [NotNull]
    IDbTextInternal CreateText(CadPoint3D position, [NotNull] string text, ObjectId style, double height, double rotation, CadVector3D normal);
    [NotNull]
    IDbPolyFaceMeshInternal CreatePolyFaceMesh();
    [NotNull]
    IDbSubDMeshInternal CreateSubDMesh();
    /// <summary>
    /// Takes vertices and indices as read-only lists.
    /// </summary>
    [NotNull]
    IDbSubDMeshInternal CreateSubDMesh([NotNull] IReadOnlyList<CadPoint3D> vertces, [NotNull] IReadOnlyList<int> indices);
    [NotNull]
    IDbFaceInternal CreateFace();
    [NotNull]
    IDbAttributeInternal CreateAttribute();
    // Таблицы
    [NotNull]
    IDbBlockTableInternal CreateBlockTable();
    /// <summary>
    /// Record creators for blocks, layers and text styles each require a non-null name.
    /// </summary>
    [NotNull]
    IDbBlockTableRecordInternal CreateBlockTableRecord([NotNull] string name);
    [NotNull]
    IDbLineTypeTableInternal CreateLineTypeTable();
    [NotNull]
    IDbDictionaryInternal CreateDictionary();
    [NotNull]
    IDbHatchInternal CreateHatch();
    /// <summary>
    /// Point creation has no parameterless overload; a position is always required.
    /// </summary>
    [NotNull]
    IDbPointInternal CreatePoint(CadPoint3D point);
    /// <summary>
    /// The block is referenced by its table record ObjectId, and placement comes from the
    /// transformation matrix.
    /// </summary>
    [NotNull]
    IDbBlockReferenceInternal CreateBlockReference(ObjectId blockTableRecordId, CadMatrix3D transformation);
    [NotNull]
    IDbPolygonMeshInternal CreatePolygonMesh();
    [NotNull]
    IDbRegionInternal CreateRegion();
    [NotNull]
    IDbMTextInternal CreateMText();
    /// <summary>
    /// Marked CanBeNull, so callers must check for null.
    /// </summary>
    [CanBeNull]
    IDbMTextInternal TryCreateMText([NotNull] MTextData mTextData);
    [NotNull]
    IDbPlotSettingsInternal CreatePlotSettings();
    [NotNull]
    IDbAttributeDefinitionInternal CreateAttributeDefinition();
    [NotNull]
    IDbDimStyleTableInternal CreateDimStyleTable();
    [NotNull]
    IDbLayerTableInternal CreateLayerTable();
    [NotNull]
    IDbTextStyleTableInternal CreateTextStyleTable();
    [NotNull]
    IDbLayoutInternal CreateLayout();
    [NotNull]
    IDbOrdinateDimensionInternal CreateOrdinateDimension();
    [NotNull]
    IDbRotatedDimensionInternal CreateRotatedDimension();
    [NotNull]
    IDbLayerTableRecordInternal CreateLayerTableRecord([NotNull] string name);
    [NotNull]
    IDbTextStyleTableRecordInternal CreateTextStyleTableRecord([NotNull] string name);
    /// <summary>
    /// Vertex creators for 3D polylines, polyface meshes and polygon meshes each take only a
    /// position.
    /// </summary>
    [NotNull]
    IDb3DPolylineVertexInternal Create3DPolylineVertex(CadPoint3D position);
    [NotNull]
    IDbSurfaceInternal CreateSurface();
    [NotNull]
    IDbPolyFaceMeshVertexInternal CreatePolyFaceMeshVertex(CadPoint3D position);
    /// <summary>
    /// The face record takes three vertex numbers as short values.
    /// </summary>
    [NotNull]
    IDbFaceRecordInternal CreateFaceRecord(short firstVertex, short secondVertex, short thirdVertex);
    [NotNull]
    IDbPolygonMeshVertexInternal CreatePolygonMeshVertex(CadPoint3D position);
    [NotNull]
    IDbViewportTableRecordInternal CreateViewportTableRecord();
}
