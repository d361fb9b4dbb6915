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

/// <summary>Opening objects, custom object classes and object reactors.</summary>
internal sealed class StubObjectServices(StubCadHost host) : IOpenCadObjectService, IDbObjectReactorRegister
{
	/// <summary>Opens an object of any database of the host by id, if it is of the type (and not erased, unless asked).</summary>
	bool IOpenCadObjectService.TryOpen<T>(ObjectId id, OpenMode mode, bool openErasedOne, out T openedObject)
	{
		if (host.Documents.FindObject(id) is { } found && (found is StubCustom custom ? custom.Instance : found) is T typed
			&& (openErasedOne || !found.Erased))
		{
			if (found is StubCustom record)
				record.Controller.Open(mode);
			else
				found.Open(mode);
			openedObject = typed;
			return true;
		}
		openedObject = default;
		return false;
	}
	bool IOpenCadObjectService.TryOpen<T>(ObjectId id, OpenMode mode, out T openedObject) => ((IOpenCadObjectService)this).TryOpen(id, mode, false, out openedObject);
	void IDbObjectReactorRegister.AddReactor(ICadDbObjectReadOnly dbObject, IDbObjectReactor reactor) => host.ObjectReactors.Add(dbObject, reactor);
	void IDbObjectReactorRegister.RemoveReactor(ICadDbObjectReadOnly dbObject, IDbObjectReactor reactor) => host.ObjectReactors.Remove(dbObject, reactor);
}
