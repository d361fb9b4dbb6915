// The example add-in's custom entity: a text tag at a point, filed with the drawing.
using Galmeria.CadInterop;
using Galmeria.CadInterop.CustomGrip;
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.CustomObjects;
using Galmeria.CadInterop.Objects.Primitives;

namespace ExampleAddIn;

/// <summary>
/// The host builds a Tag with an ICadContext, which is passed to the base class. ExampleAddIn
/// registers the type in Init and AddTag appends one, and both persistence pairs below keep Text
/// and Position.
/// </summary>
public sealed class Tag(ICadContext context) : CadDbEntityBase(context)
{
	public CadPoint3D Position { get; set; }
	/// <summary>
	/// A new Tag holds empty text rather than null, so ToString and WriteString receive a string
	/// until something sets this property.
	/// </summary>
	public string Text { get; set; } = "";

	public override string ToString() => $"Tag '{Text}' at {Position.X},{Position.Y},{Position.Z}";

	/// <summary>
	/// Fields are written in the order Text, X, Y, Z. DwgInFields must read them in the same order,
	/// so a change to one method must be made to the other.
	/// </summary>
	protected override void DwgOutFields(IDbFiler filer)
	{
		filer.WriteString(Text);
		filer.WriteDouble(Position.X);
		filer.WriteDouble(Position.Y);
		filer.WriteDouble(Position.Z);
	}

	protected override void DwgInFields(IDbFiler filer)
	{
		Text = filer.ReadString();
		// C# evaluates arguments left to right, so the three reads take X, Y and Z in the order
		// they were written.
		Position = new CadPoint3D(filer.ReadDouble(), filer.ReadDouble(), filer.ReadDouble());
	}

	/// <summary>
	/// The DXF form uses the same fields, in the same order, as the DWG form.
	/// </summary>
	protected override void DxfOutFields(IDbFiler filer) => DwgOutFields(filer);
	protected override void DxfInFields(IDbFiler filer) => DwgInFields(filer);

	/// <summary>
	/// Casts obj to Tag, so copying from any other object type throws InvalidCastException.
	/// </summary>
	public override void CopyFrom(ICadDbObject obj) => (Position, Text) = (((Tag)obj).Position, ((Tag)obj).Text);
	/// <summary>
	/// Applies the affine part of the 4x4 matrix: each new coordinate is one row of the upper 3x3
	/// times the old point, plus that row's fourth entry; the bottom row is not used. A matrix with
	/// an identity 3x3 and m[0,3] = 5 moves (1,2,3) to (6,2,3).
	/// </summary>
	protected override void SubTransformBy(CadMatrix3D m) => Position = new CadPoint3D(
		m[0, 0] * Position.X + m[0, 1] * Position.Y + m[0, 2] * Position.Z + m[0, 3],
		m[1, 0] * Position.X + m[1, 1] * Position.Y + m[1, 2] * Position.Z + m[1, 3],
		m[2, 0] * Position.X + m[2, 1] * Position.Y + m[2, 2] * Position.Z + m[2, 3]);
	/// <summary>
	/// The extents form a zero-size box at Position.
	/// </summary>
	protected override DbExtents SubGetGeomExtents(GraphicController graphicController) => new(Position, Position);
	/// <summary>
	/// There is one grip, at index 0, placed at Position.
	/// </summary>
	protected override CadPoint3D[] SubGetGripPoints(GraphicController graphicController) => [Position];
	/// <summary>
	/// With only one grip, the indices are ignored and Position moves by the offset: (1,2,3) with
	/// offset (0.5,0,-1) becomes (1.5,2,2).
	/// </summary>
	protected override void SubMoveGripPointsAt(int[] indices, CadVector3D offset) 
		=> Position = new CadPoint3D(Position.X + offset.X, Position.Y + offset.Y, Position.Z + offset.Z);
	/// <summary>
	/// Only Node snap yields a point, which is Position; every other mode gives an empty array.
	/// </summary>
	protected override CadPoint3D[] SubGetOsnapPoints(GraphicController graphicController, OsnapMode osnapMode, GsMarker gsSelectionMark, CadPoint3D pickPoint, CadPoint3D lastPoint, CadMatrix3D viewXform)
		=> osnapMode == OsnapMode.Node ? [Position] : [];

	// The rest draws nothing and does nothing.
	protected override bool DoNeedInvalidateGraphicParts() => false;
	protected override void InvalidateGraphicParts(GraphicController graphicController) { }
	protected override DrawableAttributes SubSetAttributes() => DrawableAttributes.DrawableIsAnEntity;
	protected override bool SubWorldDraw(IGiWorldDraw giWorldDraw, GraphicController graphicController) => true;
	protected override void SubSetSelectionMarkersToWorld(IGsMarkerController gsMarkerController) { }
	protected override void SubViewportDraw(IGiViewportDraw giViewportDraw, ViewProps viewProps, GraphicController graphicController) { }
	protected override void SubSetSelectionMarkersToViewport(IGsMarkerController gsMarkerController) { }
	protected override void SubErase(bool erasing) { }
	protected override bool PreErase(bool erasing) => true;
	protected override ICustomGripData[] SubGetCustomGripPoints(GraphicController graphicController, double viewUnitSize, int gripSize, CadVector3D viewDirection, int bitFlags) => [];
	protected override void SubMoveGripPointsAt(GraphicController graphicController, ICustomGripData[] gripAppData, CadVector3D offset, int bitFlags) { }
	protected override bool SubGetDynamicUCSPE(out GetDynamicUCSPEResult dynamicUCSPEResult, CadPlane viewPlane)
	{
		dynamicUCSPEResult = default;
		return false;
	}
	protected override FullSubentityPath[] SubGetSubentityPathsAtGsMarker(SubentityType type, GsMarker gsMark, CadPoint3D pickPoint, CadMatrix3D xform) => [];
	protected override GsMarker[] SubGetGsMarkersAtSubentityPath(FullSubentityPath fullSubentityPath) => [];
	protected override void SubTransformSubentityPathsBy(FullSubentityPath[] fullSubentityPaths, CadMatrix3D xform) { }
	protected override DbExtents SubGetSubentityPathGeomExtents(FullSubentityPath fullSubentityPath) => null;
	protected override void DragStatus(GraphicController graphicController, EntityDragStatus entityDragStatus) { }
	protected override void OnSetLayer(string layerName, bool doSubEntities, bool allowHiddenLayer) { }
}
