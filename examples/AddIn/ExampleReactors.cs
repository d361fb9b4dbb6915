// The example add-in's reactors of objects, drawings and documents: each prints the events it hears.
using Galmeria.CadInterop;
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.CustomObjects;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Reactors.ApplicationReactors;
using Galmeria.CadInterop.Reactors.DatabaseReactors;
using Galmeria.CadInterop.Reactors.ObjectReactors;

namespace ExampleAddIn;

/// <summary>
/// Watches each Tag read from a drawing and each drawing opened, and the document manager.
/// LTSCALE asks for the last Tag's drawing's linetype scale, ACTIVATION turns document activation
/// off or on.
/// </summary>
public sealed class ExampleReactors : IDbObjectReactor, IDatabaseReactor, IDocManagerReactor, IDbObjectDeserializationReactor
{
	/// <summary>
	/// Holds the id of the most recently read Tag; each new Tag overwrites it, and until one is
	/// read it holds the default ObjectId. LTSCALE acts only on this Tag's drawing. Tags created by
	/// AddTag are not recorded, because only reading a drawing sets this field.
	/// </summary>
	private ObjectId _tag;

	/// <summary>
	/// Called from ExampleAddIn.Init. After this, the instance hears document manager events and
	/// every entity or object read from a drawing.
	/// </summary>
	public void Register(CadEnvironment cadEnvironment)
	{
		cadEnvironment.DocManagerReactorRegistrator.Registrate(this);
		cadEnvironment.DbObjectDeserializationReactorManager.AddDeserializationReactor(this);
	}

	public void Unregister(CadEnvironment cadEnvironment) => cadEnvironment.DbObjectDeserializationReactorManager.RemoveDeserializationReactor(this);

	/// <summary>
	/// Called from ExampleAddIn.EndDwgOpen for each opened drawing. This one instance is therefore
	/// the database reactor of every such drawing, and its database events do not say which drawing
	/// sent them.
	/// </summary>
	public void Watch(CadEnvironment cadEnvironment, CadDatabaseCookie database) => cadEnvironment.DatabaseReactorRegister.AddReactor(database, this);

	public void Command(CadEnvironment cadEnvironment, string interName)
	{
		switch (interName)
		{
			// The scale prompt runs first, even when no Tag has been read. If the prompt fails, or
			// TryProvide finds no database for _tag, the guard is false and no other case matches
			// "LTSCALE", so nothing happens. Entering 2.5 sets the linetype scale of that Tag's
			// drawing to 2.5.
			case "LTSCALE" when cadEnvironment.InputManager.TryGetReal("Linetype scale: ", out var scale)
				&& cadEnvironment.CadDatabaseProvider.TryProvide(_tag, out var database):
				database.SetLtScale(scale);
				break;
			// The two ACTIVATION cases form a toggle. This guarded case is tried first and
			// disables activation when it is on; the plain case below enables it otherwise.
			// Putting the plain case first would make ACTIVATION always enable.
			case "ACTIVATION" when cadEnvironment.DocManager.IsDocumentActivationEnabled():
				cadEnvironment.DocManager.DisableDocumentActivation();
				break;
			case "ACTIVATION":
				cadEnvironment.DocManager.EnableDocumentActivation();
				break;
		}
	}

	/// <summary>A Tag is read with its id: the add-in watches it.</summary>
	public void ObjectDeserialized(CadEnvironment cadEnvironment, CadDbEntityBase cadDbEntityBase)
	{
		// Only Tags are watched; other entities are ignored.
		if (cadDbEntityBase is not Tag tag)
			return;
		_tag = tag.ObjectId;
		// Each Tag read gets this instance as its object reactor, so Copied and Goodbye below are
		// printed for it.
		cadEnvironment.DbObjectReactorRegister.AddReactor(tag, this);
		Console.WriteLine($"Watching {tag}, id {_tag}");
	}

	/// <summary>
	/// Non-entity objects read from a drawing are ignored here.
	/// </summary>
	public void ObjectDeserialized(CadEnvironment cadEnvironment, CadDbObjectBase cadDbObjectBase) { }

	public void Copied(CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject, ICadDbObjectReadOnly newObject)
		=> Console.WriteLine($"{dbObject} copied to {newObject}, id {newObject.ObjectId}");
	public void Goodbye(CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject) => Console.WriteLine($"{dbObject.ObjectId} says goodbye");
	public void Goodbye(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database) => Console.WriteLine("Drawing says goodbye");
	public void HeaderSysVarWillChange(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, string name) => Console.WriteLine($"{name} will change");
	public void HeaderSysVarChanged(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, string name) => Console.WriteLine($"{name} changed");
	/// <summary>
	/// Reports the state after the change, so after ACTIVATION it shows whether the toggle turned
	/// activation on or off.
	/// </summary>
	public void DocumentActivationModified(CadEnvironment cadEnvironment, bool activation) => Console.WriteLine($"Document activation {(activation ? "on" : "off")}");

	// The rest prints nothing.
	public void Cancelled(CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject) { }
	public void Erased(CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject, bool erased) { }
	public void OpenedForModify(CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject) { }
	public void Modified(CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject) { }
	public void SubObjModified(CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject) { }
	public void ModifyUndone(CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject) { }
	public void ModifiedXData(CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject) { }
	public void Unappended(CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject) { }
	public void Reappended(CadEnvironment cadEnvironment, ICadDbObjectReadOnly dbObject) { }
	public void ObjectClosed(CadEnvironment cadEnvironment, ObjectId id) { }
	public void ObjectAppended(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject) { }
	public void ObjectUnAppended(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject) { }
	public void ObjectReAppended(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject) { }
	public void ObjectOpenedForModify(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject) { }
	public void ObjectModified(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject) { }
	public void ObjectErased(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, ICadDbObjectReadOnly dbObject, bool erased) { }
	public void ProxyResurrectionCompleted(CadEnvironment cadEnvironment, CadDatabaseReadonlyCookie database, string appName, ObjectId[] ids) { }
	public void DocumentCreated(CadEnvironment cadEnvironment, CadDocumentCookie document) { }
	public void DocumentToBeDestroyed(CadEnvironment cadEnvironment, CadDocumentCookie document) { }
	public void DocumentDestroyed(CadEnvironment cadEnvironment, string fileName) { }
	public void DocumentLockModeChanged(CadEnvironment cadEnvironment, IDocManagerReactorController reactorController, CadDocumentCookie document,
		DocLockMode myPreviousMode, DocLockMode myCurrentMode, DocLockMode currentMode, string commandName) { }
	public void DocumentToBeActivated(CadEnvironment cadEnvironment, CadDocumentCookie documentActivating) { }
	public void DocumentToBeDeactivated(CadEnvironment cadEnvironment, CadDocumentCookie documentActivated) { }
	public void DocumentActivated(CadEnvironment cadEnvironment, CadDocumentCookie document) { }
}
