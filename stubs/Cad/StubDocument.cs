// Stand-in CAD host: a document of the host. Not a CAD system.
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Reactors.InputContextReactors;
using Galmeria.CadInterop.Reactors.InputPointFiltering;
using Galmeria.CadInterop.Reactors.InputPointMonitoring;
using Galmeria.CadInterop.Reactors.SelectionSetReactor;
using Galmeria.CadInterop.Services;

namespace Galmeria.Cad.Stub;

/// <summary>
/// A document with one database, its selection and its point input.
/// </summary>
internal sealed class StubDocument(StubCadHost host, StubDatabase database, string fileName)
	: ICadDocument, ISelectionSetManagerInternal, IInputPointManager
{
	internal StubDatabase Database { get; } = database;
	internal string FileName { get; set; } = fileName;

	void ICadDocument.WasClosed() { }
	string ICadDocument.FileName => FileName;
	DocLockMode ICadDocument.MyLockMode => throw new NotSupportedException();
	string ICadDocument.DocTitle { get => Path.GetFileName(FileName); set => throw new NotSupportedException(); }
	bool ICadDocument.IsReadOnly => false;
	bool ICadDocument.IsQuiescent => host.ActiveCommand == null;
	ICadDatabase ICadDocument.Database => Database;
	IInputPointManager ICadDocument.InputPointManager => this;
	ISelectionSetManager ICadDocument.SelectionSetManager => this;
	void ICadDocument.Lock(DocLockMode docLockMode, string commandName, bool prompt) => throw new NotSupportedException();
	void ICadDocument.Unlock() => throw new NotSupportedException();
	void ICadDocument.Close() => host.Documents.CloseDocument(this);
	void ICadDocument.Activate() => host.Documents.Activate(this);
	DocLockMode ICadDocument.LockMode(bool includeMyLocks) => throw new NotSupportedException();
	void ICadDocument.FlushGraphics() { }

	void ISelectionSetManagerInternal.AddReactor(ISelectionSetReactor selectionSetReactor) => throw new NotSupportedException();
	void ISelectionSetManagerInternal.RemoveReactor(ISelectionSetReactor selectionSetReactor) => throw new NotSupportedException();
	void ISelectionSetManager.GetSelectionSet(out SelectionSet selectionSet) => throw new NotSupportedException();
	void ISelectionSetManager.SetSelectionSet(SelectionSet selectionSet) => throw new NotSupportedException();
	bool ISelectionSetManager.SelectOne(string prompt, bool isCadContext, bool anyLevel, out SelectionItem selectionItem) => throw new NotSupportedException();
	bool ISelectionSetManager.SelectMany(string prompt, bool allowEmpty, bool isCadContext, bool anyLevel, out SelectionSet selectionSet) => throw new NotSupportedException();
	bool ISelectionSetManager.InBoxSelection(string prompt, bool allowEmpty, bool isCadContext, out SelectionSet selectionSet) => throw new NotSupportedException();
	bool ISelectionSetManager.InWindowSelection(CadPoint3D min, CadPoint3D max, bool isCadContext, out SelectionSet selectionSet) => throw new NotSupportedException();
	bool ISelectionSetManager.InWindowPolygonSelection(CadPoint3D[] polygon, bool isCadContext, out SelectionSet selectionSet) => throw new NotSupportedException();
	bool ISelectionSetManager.InFenceSelection(CadPoint3D[] fence, bool isCadContext, out SelectionSet selectionSet) => throw new NotSupportedException();
	bool ISelectionSetManager.CrossingSelection(CadPoint3D min, CadPoint3D max, bool isCadContext, out SelectionSet selectionSet) => throw new NotSupportedException();
	bool ISelectionSetManager.CrossingPolygonSelection(CadPoint3D[] polygon, bool isCadContext, out SelectionSet selectionSet) => throw new NotSupportedException();

	EntitiesUnderCursorMonitorData IInputPointManager.GetCurrentMonitorData() => throw new NotSupportedException();
	void IInputPointManager.AddInputPointMonitor(IInputPointMonitor inputPointMonitor) => throw new NotSupportedException();
	void IInputPointManager.RemoveInputPointMonitor(IInputPointMonitor inputPointMonitor) => throw new NotSupportedException();
	void IInputPointManager.AddInputContextReactor(IInputContextReactor inputContextReactor) => throw new NotSupportedException();
	void IInputPointManager.RemoveInputContextReactor(IInputContextReactor inputContextReactor) => throw new NotSupportedException();
	void IInputPointManager.SetInputPointFilter(IInputPointFilter inputPointFilter) => throw new NotSupportedException();
	void IInputPointManager.RemoveInputPointFilter() => throw new NotSupportedException();
}
