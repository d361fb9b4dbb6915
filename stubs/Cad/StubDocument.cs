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

	private readonly Stack<(DocLockMode Mode, string CommandName)> _locks = new();
	private StubDocumentReactors _reactors;

	/// <summary>The document's dispatchers, selection and views, made when first needed.</summary>
	internal StubDocumentReactors Reactors => _reactors ??= new StubDocumentReactors(host, this);

	internal DocLockMode MyLockMode => _locks.Count > 0 ? _locks.Peek().Mode : DocLockMode.NotLocked;

	/// <summary>
	/// Takes a lock in the mode for the command. The document manager's reactors hear of the change
	/// and may veto it, which gives the lock back: returns whether the lock is held.
	/// </summary>
	internal bool Lock(DocLockMode mode, string commandName)
	{
		var previous = MyLockMode;
		_locks.Push((mode, commandName));
		host.Documents.LastLockController = null;
		host.Gate.DocManagerReactor.DocumentLockModeChanged(this, previous, mode, mode, commandName);
		if (host.Documents.LastLockController?.IsVetoed != true)
			return true;
		_locks.Pop();
		return false;
	}

	/// <summary>Gives back the last lock taken; the reactors hear of it, and it can't be vetoed.</summary>
	internal void Unlock()
	{
		if (_locks.Count == 0)
			throw new InvalidOperationException("The document is not locked.");
		var (previous, commandName) = _locks.Pop();
		host.Documents.LastLockController = null;
		host.Gate.DocManagerReactor.DocumentLockModeChanged(this, previous, MyLockMode, MyLockMode, commandName);
	}

	/// <summary>Whether the library has told the document that it was closed.</summary>
	internal bool IsClosed { get; private set; }

	void ICadDocument.WasClosed() => IsClosed = true;
	string ICadDocument.FileName => FileName;
	DocLockMode ICadDocument.MyLockMode => MyLockMode;
	string ICadDocument.DocTitle { get => Path.GetFileName(FileName); set => throw new NotSupportedException(); }
	bool ICadDocument.IsReadOnly => false;
	bool ICadDocument.IsQuiescent => host.ActiveCommand == null;
	ICadDatabase ICadDocument.Database => Database;
	IInputPointManager ICadDocument.InputPointManager => this;
	ISelectionSetManager ICadDocument.SelectionSetManager => this;
	void ICadDocument.Lock(DocLockMode docLockMode, string commandName, bool prompt) => Lock(docLockMode, commandName);
	void ICadDocument.Unlock() => Unlock();
	void ICadDocument.Close() => host.Documents.CloseDocument(this);
	void ICadDocument.Activate() => host.Documents.Activate(this);
	// The stand-in has one application, so every lock is one of mine.
	DocLockMode ICadDocument.LockMode(bool includeMyLocks) => includeMyLocks ? MyLockMode : DocLockMode.NotLocked;
	void ICadDocument.FlushGraphics() { }

	void ISelectionSetManagerInternal.AddReactor(ISelectionSetReactor selectionSetReactor) => Reactors.SelectionReactors.AddReactor(selectionSetReactor);
	void ISelectionSetManagerInternal.RemoveReactor(ISelectionSetReactor selectionSetReactor) => Reactors.SelectionReactors.RemoveReactor(selectionSetReactor);
	void ISelectionSetManager.GetSelectionSet(out SelectionSet selectionSet) => selectionSet = Reactors.Selection;
	void ISelectionSetManager.SetSelectionSet(SelectionSet selectionSet) => Reactors.SetSelection(selectionSet, Database);
	bool ISelectionSetManager.SelectOne(string prompt, bool isCadContext, bool anyLevel, out SelectionItem selectionItem) => new StubSelection(host, Database).SelectOne(prompt, anyLevel, out selectionItem);
	bool ISelectionSetManager.SelectMany(string prompt, bool allowEmpty, bool isCadContext, bool anyLevel, out SelectionSet selectionSet) => new StubSelection(host, Database).SelectMany(prompt, allowEmpty, out selectionSet);
	bool ISelectionSetManager.InBoxSelection(string prompt, bool allowEmpty, bool isCadContext, out SelectionSet selectionSet) => new StubSelection(host, Database).InBox(prompt, allowEmpty, out selectionSet);
	bool ISelectionSetManager.InWindowSelection(CadPoint3D min, CadPoint3D max, bool isCadContext, out SelectionSet selectionSet) => new StubSelection(host, Database).Window(min, max, out selectionSet);
	bool ISelectionSetManager.InWindowPolygonSelection(CadPoint3D[] polygon, bool isCadContext, out SelectionSet selectionSet) => new StubSelection(host, Database).WindowPolygon(polygon, out selectionSet);
	bool ISelectionSetManager.InFenceSelection(CadPoint3D[] fence, bool isCadContext, out SelectionSet selectionSet) => new StubSelection(host, Database).Fence(fence, out selectionSet);
	bool ISelectionSetManager.CrossingSelection(CadPoint3D min, CadPoint3D max, bool isCadContext, out SelectionSet selectionSet) => new StubSelection(host, Database).Crossing(min, max, out selectionSet);
	bool ISelectionSetManager.CrossingPolygonSelection(CadPoint3D[] polygon, bool isCadContext, out SelectionSet selectionSet) => new StubSelection(host, Database).CrossingPolygon(polygon, out selectionSet);

	EntitiesUnderCursorMonitorData IInputPointManager.GetCurrentMonitorData() => Reactors.UnderCursor;
	void IInputPointManager.AddInputPointMonitor(IInputPointMonitor inputPointMonitor) => Reactors.PointMonitors.AddInputPointMonitor(inputPointMonitor);
	void IInputPointManager.RemoveInputPointMonitor(IInputPointMonitor inputPointMonitor) => Reactors.PointMonitors.RemoveInputPointMonitor(inputPointMonitor);
	void IInputPointManager.AddInputContextReactor(IInputContextReactor inputContextReactor) => Reactors.InputContext.AddInputContextReactor(inputContextReactor);
	void IInputPointManager.RemoveInputContextReactor(IInputContextReactor inputContextReactor) => Reactors.InputContext.RemoveInputContextReactor(inputContextReactor);
	void IInputPointManager.SetInputPointFilter(IInputPointFilter inputPointFilter) => Reactors.PointFilter.SetInputPointFilter(inputPointFilter);
	void IInputPointManager.RemoveInputPointFilter() => Reactors.PointFilter.RemoveInputPointFilter();
}
