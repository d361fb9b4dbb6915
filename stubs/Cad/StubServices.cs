// Stand-in CAD host: the host's services that add-ins reach through the library. Not a CAD system.
using Galmeria.CadInterop.CadPalettes;
using Galmeria.CadInterop.Commands;
using Galmeria.CadInterop.CustomOsnapMode;
using Galmeria.CadInterop.EditorContextMenu;
using Galmeria.CadInterop.Jiging;
using Galmeria.CadInterop;
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.CustomObjects;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.ParametricModeling;
using Galmeria.CadInterop.Reactors.ObjectReactors;
using Galmeria.CadInterop.Services;

namespace Galmeria.Cad.Stub;

/// <summary>The host's command manager: the library calls nothing on it.</summary>
internal sealed class StubCommandManager : ICadCommandManager;

/// <summary>Prompts answered by the next line of the command line, and jigs.</summary>
internal sealed class StubInput(StubCadHost host) : IInputManager, IJigFactory
{
	bool IInputManager.TryGetPoint(CadDocumentCookie document, CadPoint3D startPoint, string prompt, bool isCadContext, out CadPoint3D point, out MonitorData monitorData) => throw new NotSupportedException();
	bool IInputManager.TryGetPoint(CadDocumentCookie document, string prompt, bool isCadContext, out CadPoint3D point, out MonitorData monitorData) => throw new NotSupportedException();
	bool IInputManager.TryGetAngle(CadPoint3D startPoint, string prompt, bool isCadContext, out double angle) => throw new NotSupportedException();
	bool IInputManager.TryGetAngle(string prompt, bool isCadContext, out double angle) => throw new NotSupportedException();
	KeyWordStatus IInputManager.TryGetKeyWord(string prompt, string keyWords, TextInputOptions flags, bool isCadContext, out string keyWord) => throw new NotSupportedException();
	bool IInputManager.TryGetText(out string text) => throw new NotSupportedException();
	bool IInputManager.TryGetDistance(CadPoint3D startPoint, string prompt, out double distance) => throw new NotSupportedException();
	bool IInputManager.TryGetInt(string prompt, bool isCadContext, out int result) => throw new NotSupportedException();
	bool IInputManager.TryGetReal(string prompt, bool isCadContext, out double result) => throw new NotSupportedException();
	void IInputManager.Print(string @string) => throw new NotSupportedException();
	IJig<T> IJigFactory.Create<T>() where T : class => throw new NotSupportedException();
}

/// <summary>Opening objects, custom object classes and object reactors.</summary>
internal sealed class StubObjectServices(StubCadHost host) : IOpenCadObjectService, ICadDbObjectInheritorRegister, IDbObjectReactorRegister
{
	bool IOpenCadObjectService.TryOpen<T>(ObjectId id, OpenMode mode, bool openErasedOne, out T openedObject) => throw new NotSupportedException();
	bool IOpenCadObjectService.TryOpen<T>(ObjectId id, OpenMode mode, out T openedObject) => throw new NotSupportedException();
	CadObjectDescriptor ICadDbObjectInheritorRegister.AddCadDbEntityInheritor<T>() => throw new NotSupportedException();
	CadObjectDescriptor ICadDbObjectInheritorRegister.AddCadDbObjectInheritor<T>() => throw new NotSupportedException();
	void IDbObjectReactorRegister.AddReactor(ICadDbObjectReadOnly dbObject, IDbObjectReactor reactor) => throw new NotSupportedException();
	void IDbObjectReactorRegister.RemoveReactor(ICadDbObjectReadOnly dbObject, IDbObjectReactor reactor) => throw new NotSupportedException();
}

/// <summary>Context menus.</summary>
internal sealed class StubContextMenus : IContextMenuFactory, IEditorUIContextMenuManager
{
	IContextMenuInternal IContextMenuFactory.Create() => throw new NotSupportedException();
	MenuDescriptor IEditorUIContextMenuManager.AddMenu(CadObjectDescriptor descriptor, IEditorUIContextMenu editorUIContextMenu) => throw new NotSupportedException();
	void IEditorUIContextMenuManager.RemoveMenu(MenuDescriptor descriptor) => throw new NotSupportedException();
}

/// <summary>Palette sets.</summary>
internal sealed class StubPalettes : ICadPaletteManager
{
	ICadPaletteSet ICadPaletteManager.CreatePaletteSet(string name, CadPaletteSetParameters parameters) => throw new NotSupportedException();
}

/// <summary>Custom osnap modes.</summary>
internal sealed class StubOsnaps : ICustomOsnapManager, ICustomOsnapActivator
{
	void ICustomOsnapManager.AddCustomOsnapMode(CadObjectDescriptor descriptor, ICustomOsnapMode customOsnapMode) => throw new NotSupportedException();
	void ICustomOsnapManager.RemoveCustomOsnapMode(ICustomOsnapMode customOsnapMode) => throw new NotSupportedException();
	void ICustomOsnapActivator.ActivateOsnapMode(string mode) => throw new NotSupportedException();
	void ICustomOsnapActivator.DeactivateOsnapMode(string mode) => throw new NotSupportedException();
}

/// <summary>Entity to mesh.</summary>
internal sealed class StubMeshConverter : IEntityToMeshConverter
{
	bool IEntityToMeshConverter.TryConvert(ICadDbEntity entity, IFaceterSettings faceterSettings, out Mesh mesh) => throw new NotSupportedException();
	bool IEntityToMeshConverter.TryConvert(IDbFace face, out Mesh mesh) => throw new NotSupportedException();
	bool IEntityToMeshConverter.TryConvert(IDbPolygonMesh polygonMesh, out Mesh mesh) => throw new NotSupportedException();
	bool IEntityToMeshConverter.TryConvert(IDbPolyFaceMesh polyFaceMesh, out Mesh mesh) => throw new NotSupportedException();
	bool IEntityToMeshConverter.TryConvert(IDb3DSolid solid, IFaceterSettings faceterSettings, out Mesh mesh) => throw new NotSupportedException();
	bool IEntityToMeshConverter.TryConvert(IDbSurface surface, IFaceterSettings faceterSettings, out Mesh mesh) => throw new NotSupportedException();
	bool IEntityToMeshConverter.TryConvert(IDbRegion region, IFaceterSettings faceterSettings, out Mesh mesh) => throw new NotSupportedException();
	bool IEntityToMeshConverter.TryConvert(IDbSubDMesh subDMesh, out Mesh mesh) => throw new NotSupportedException();
	IReadOnlyList<Mesh> IEntityToMeshConverter.Convert(IDbBlockReference blockReference, IFaceterSettings faceterSettings) => throw new NotSupportedException();
}

/// <summary>The licence server of the stand-in: it always refuses.</summary>
internal sealed class StubProtectionManager : IProtectionManager
{
	bool IProtectionManager.InitializeLicense(ApplicationInformation applicationInformation, LicenseFeature productFeatures, LicenseFeature bimFeature) => false;
}

/// <summary>Environment variables, kept in a dictionary.</summary>
internal sealed class StubEnvironmentVariables : IEnvironmentVariablesManager
{
	private readonly Dictionary<string, string> _variables = new() { ["LEGACYCODESEARCH"] = "0", ["ACAD"] = "" };

	bool IEnvironmentVariablesManager.LegacyCodeSearch() => _variables["LEGACYCODESEARCH"] == "1";
	void IEnvironmentVariablesManager.SetLegacyCodeSearch(bool value) => _variables["LEGACYCODESEARCH"] = value ? "1" : "0";
	void IEnvironmentVariablesManager.SetSupportFileSearchPaths(string paths) => _variables["ACAD"] = paths;
	string IEnvironmentVariablesManager.GetSupportFileSearchPaths() => _variables["ACAD"];
}

/// <summary>Parametric 3D parts.</summary>
internal sealed class StubPartsManipulator : IMc3DPartsManipulator
{
	bool IMc3DPartsManipulator.Save3DPartToBytes(ObjectId entityId, out byte[] data, out Color color, out Transparency transparency, out ParametricModelingImportResult importResult) => throw new NotSupportedException();
	bool IMc3DPartsManipulator.Restore3DPartFromBytes(byte[] data, out ObjectId blockTableRecordId, out ParametricModelingImportResult importResult) => throw new NotSupportedException();
	bool IMc3DPartsManipulator.Restore3DPartFromBytes(byte[] data, ObjectId blockTableRecordId, out ParametricModelingImportResult importResult) => throw new NotSupportedException();
	bool IMc3DPartsManipulator.TryGetVariable(ObjectId blockTableRecordId, Guid variableId, out Variable variable) => throw new NotSupportedException();
	bool IMc3DPartsManipulator.TrySetVariableExpression(ObjectId blockTableRecordId, Guid variableId, string expression) => throw new NotSupportedException();
	bool IMc3DPartsManipulator.TryGetPlanarSketch(Guid sketchId, out PlanarSketch planarSketch) => throw new NotSupportedException();
	Guid IMc3DPartsManipulator.GetFirstMcPartIdInBlockTableRecord(ObjectId blockTableRecordId) => throw new NotSupportedException();
	ObjectId IMc3DPartsManipulator.ConvertId(Guid partId) => throw new NotSupportedException();
	void IMc3DPartsManipulator.RebuildContent(Guid partId) => throw new NotSupportedException();
	bool IMc3DPartsManipulator.TryConvertToMeshes(Guid partId, out IReadOnlyList<Mesh> meshes) => throw new NotSupportedException();
	DbExtents IMc3DPartsManipulator.GetGeomExtents(Guid partId) => throw new NotSupportedException();
	CadPoint3D[] IMc3DPartsManipulator.GetGripPoints(Guid partId) => throw new NotSupportedException();
	CadPoint3D[] IMc3DPartsManipulator.GetOsnapPoints(Guid partId, OsnapMode osnapMode, GsMarker gsSelectionMark, CadPoint3D pickPoint, CadPoint3D lastPoint, CadMatrix3D viewXform) => throw new NotSupportedException();
	bool IMc3DPartsManipulator.TryGetSurfaceArea(Guid partId, out double area) => throw new NotSupportedException();
	void IMc3DPartsManipulator.WorldDraw(IGiWorldDraw giWorldDraw, Guid partId) => throw new NotSupportedException();
}

/// <summary>Flattening of hidden edges.</summary>
internal sealed class StubFlattenService : IMcFlattenService
{
	bool IMcFlattenService.TryCalculateHiddenEdges(CadPoint3D pointOnPlainInWCS, CadVector3D planeNormalInWCS, ObjectId entityIdForProjection, ObjectId outBlockTableRecordId) => throw new NotSupportedException();
	bool IMcFlattenService.TryCalculateHiddenEdges(CadPoint3D pointOnPlainInWCS, CadVector3D planeNormalInWCS, ObjectId[] entitiesIdsForProjection, ObjectId outBlockTableRecordId) => throw new NotSupportedException();
}
