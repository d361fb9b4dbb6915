// Stand-in CAD host: the add-ins' custom entity and object classes. Not a CAD system. The host
// registers the classes, creates them with their CadContext and a controller, and calls their
// hooks at the moments a host would: draw, grips, osnaps, extents, transform, erase, copy, filing.
using System.Reflection;
using System.Runtime.InteropServices;
using Galmeria.CadInterop;
using Galmeria.CadInterop.CustomGrip;
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.CustomObjects;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Objects.Primitives.MText;

namespace Galmeria.Cad.Stub;

/// <summary>
/// The host's register of custom classes. A class it can't construct (abstract, or without a
/// constructor taking the <see cref="ICadContext"/>) is refused: the register answers null.
/// </summary>
internal sealed class StubCustomObjects(StubCadHost host) : ICadDbObjectInheritorRegister
{
	private readonly Dictionary<Type, CadObjectDescriptor> _descriptors = [];
	private readonly Dictionary<object, CadDbEntityDelegates> _delegates = new(ReferenceEqualityComparer.Instance);
	private MTextCreator _mTextCreator;
	private nint _lastHandle;

	/// <summary>The host's own MText measuring, shared by all entities as the host's one creator.</summary>
	internal MTextCreator MTextCreator => _mTextCreator ??= new MTextCreator(new StubMTextCreator());

	CadObjectDescriptor ICadDbObjectInheritorRegister.AddCadDbEntityInheritor<T>() => Register(typeof(T));

	CadObjectDescriptor ICadDbObjectInheritorRegister.AddCadDbObjectInheritor<T>() => Register(typeof(T));

	private CadObjectDescriptor Register(Type type)
	{
		if (type.IsAbstract || FindConstructor(type) == null)
			return null;
		if (!_descriptors.TryGetValue(type, out var descriptor))
			_descriptors.Add(type, descriptor = new CadObjectDescriptor(NextHandle()));
		return descriptor;
	}

	internal nint NextHandle() => ++_lastHandle;

	/// <summary>The registered class of that full name, as a drawing file names it.</summary>
	internal Type ClassNamed(string name)
		=> _descriptors.Keys.FirstOrDefault(t => t.FullName == name) ?? throw new InvalidDataException($"No registered class {name}.");

	internal bool IsRegistered(CadObjectDescriptor descriptor) => _descriptors.ContainsValue(descriptor);

	/// <summary>The registered class that a descriptor stands for.</summary>
	internal Type ClassOf(CadObjectDescriptor descriptor)
		=> _descriptors.FirstOrDefault(p => p.Value == descriptor).Key
			?? throw new ArgumentException("The descriptor is not one of a registered class.", nameof(descriptor));

	internal T CreateEntity<T>() where T : CadDbEntityBase => (T)CreateEntity(typeof(T));

	internal T CreateObject<T>() where T : CadDbObjectBase => (T)CreateObject(typeof(T));

	/// <summary>Creates an instance of a registered entity class with its context and controller.</summary>
	internal CadDbEntityBase CreateEntity(Type type)
	{
		var environment = host.Gate.EnvironmentInternalProvider.CadEnvironment;
		var context = new CadDbEntityBase.CadContext(host.Gate.DeserializationReactorManager, MTextCreator,
			environment.OpenCadObjectService, environment.DocManager, environment.Mc3DPartsManipulator,
			host.Gate.DatabaseProvider, environment.McFlattenService);
		var entity = (CadDbEntityBase)Construct(type, typeof(CadDbEntityBase), context);
		entity.DbEntityController = new StubEntityController(this, entity);
		_delegates.Add(entity, new CadDbEntityDelegates(entity));
		return entity;
	}

	/// <summary>Creates an instance of a registered object class with its context and controller.</summary>
	internal CadDbObjectBase CreateObject(Type type)
	{
		var @object = (CadDbObjectBase)Construct(type, typeof(CadDbObjectBase),
			new CadDbObjectBase.CadContext(host.Gate.DeserializationReactorManager));
		@object.DbObjectController = new StubObjectController(this, @object);
		return @object;
	}

	private object Construct(Type type, Type baseType, ICadContext context)
	{
		if (!baseType.IsAssignableFrom(type) || !_descriptors.ContainsKey(type))
			throw new InvalidOperationException($"{type} is not a registered {baseType.Name} class.");
		try
		{
			return FindConstructor(type)!.Invoke([context]);
		}
		catch (TargetInvocationException e) when (e.InnerException != null)
		{
			throw e.InnerException;
		}
	}

	private static ConstructorInfo FindConstructor(Type type)
		=> type.GetConstructor(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, [typeof(ICadContext)]);

	/// <summary>
	/// A regen: attributes, world draw, and the viewport draw when the world draw did not finish it;
	/// with grips, an entity of the pickfirst selection also draws its grip points and custom grips.
	/// </summary>
	internal StubDrawing Regen(CadDbEntityBase entity, ViewProps viewProps, bool withGrips = false)
	{
		var drawing = new StubDrawing { Attributes = entity.SubSetAttributesInternal() };
		if ((drawing.Attributes & DrawableAttributes.DrawableIsInvisible) != 0)
			return drawing;
		drawing.WorldDrawDone = entity.SubWorldDrawInternal(drawing);
		entity.SubSetSelectionMarkersToWorldInternal(drawing);
		if (!drawing.WorldDrawDone)
		{
			entity.SubViewportDrawInternal(drawing, viewProps);
			entity.SubSetSelectionMarkersToViewportInternal(drawing);
			drawing.ViewportDrawn = true;
		}
		if (withGrips)
			DrawGrips(entity, viewProps, drawing);
		return drawing;
	}

	/// <summary>The host's grip size in pixels.</summary>
	private const int GripSize = 5;

	private static void DrawGrips(CadDbEntityBase entity, ViewProps viewProps, StubDrawing drawing)
	{
		drawing.Grips = entity.SubGetGripPointsInternal().Length;
		var viewUnitSize = viewProps.PixelInUnitSquare.X / viewProps.WorldToEye[0, 0];
		var grips = entity.SubGetCustomGripPointsInternal(viewUnitSize, GripSize, CadVector3D.ZAxis, 0);
		foreach (var grip in grips)
		{
			if (grip.IsViewportSpecificGraphics)
				grip.GripViewportDraw(drawing, entity.ObjectId, GripDrawType.WarmGrip, null, GripSize);
			else
				grip.GripWorldDraw(drawing, entity.ObjectId, GripDrawType.WarmGrip, null, GripSize);
		}
		drawing.CustomGrips = grips.Length;
	}

	/// <summary>Asks an entity whether a view change needs a regen, through the native callback.</summary>
	internal bool WantRegen(CadDbEntityBase entity, ViewProps viewProps)
	{
		var pointer = (nint)typeof(CadDbEntityDelegates)
			.GetProperty(nameof(CadDbEntityDelegates.WantRegenCallbackPtr), BindingFlags.NonPublic | BindingFlags.Static)!
			.GetValue(null)!;
		var callback = Marshal.GetDelegateForFunctionPointer<WantRegenCallback>(pointer);
		return callback(_delegates[entity].EntityPtr, viewProps) != 0;
	}

	[UnmanagedFunctionPointer(CallingConvention.Cdecl)]
	private delegate int WantRegenCallback(nint entity, ViewProps viewProps);

	/// <summary>
	/// Moves, rotates or scales an entity, as the host's MOVE does: the entity hears the drag start
	/// and end around it, and is open for write while it changes.
	/// </summary>
	internal void TransformBy(CadDbEntityBase entity, CadMatrix3D transform)
	{
		entity.DragStatusInternal(EntityDragStatus.DragStart);
		Controller(entity).WasOpened();
		Controller(entity).AssertWriteEnabled();
		entity.SubTransformByInternal(transform);
		Controller(entity).RecordGraphicsModified();
		Controller(entity).Close();
		entity.DragStatusInternal(EntityDragStatus.DragEnd);
	}

	/// <summary>
	/// A copy of the same class that copies its state from the source, as a deep clone does; an
	/// entity's copy is then transformed, when a transform is given.
	/// </summary>
	internal object Copy(object source, CadMatrix3D? transform)
	{
		if (source is CadDbObjectBase @object)
		{
			var copyObject = CreateObject(source.GetType());
			copyObject.CopyFromInternal(@object);
			return copyObject;
		}
		var copy = CreateEntity(source.GetType());
		copy.CopyFromInternal((CadDbEntityBase)source);
		if (transform is { } m)
			copy.SubTransformByInternal(m);
		return copy;
	}

	/// <summary>Writes an entity or object to a filer, through its DWG hook or its DXF one.</summary>
	internal StubDbFiler DwgOut(ICadDbObjectInternal dbObject, bool dxf = false)
	{
		var filer = new StubDbFiler(dbObject.GetType());
		switch (dbObject)
		{
			case CadDbEntityBase entity when dxf:
				entity.DxfOutFieldsInternal(filer);
				break;
			case CadDbEntityBase entity:
				entity.DwgOutFieldsInternal(filer);
				break;
			case CadDbObjectBase @object when dxf:
				@object.DxfOutFieldsInternal(filer);
				break;
			default:
				((CadDbObjectBase)dbObject).DwgOutFieldsInternal(filer);
				break;
		}
		return filer;
	}

	/// <summary>
	/// Reads an instance of the filer's class back through its DWG or DXF hook, as opening a drawing
	/// does; attached to its record first, if it has one, so that it has its id while it is read.
	/// </summary>
	internal object DwgIn(StubDbFiler filer, StubCustom record = null, bool dxf = false)
	{
		object instance = typeof(CadDbEntityBase).IsAssignableFrom(filer.Class) ? CreateEntity(filer.Class) : CreateObject(filer.Class);
		record?.Attach(instance);
		switch (instance)
		{
			case CadDbEntityBase entity when dxf:
				entity.DxfInFieldsInternal(filer);
				break;
			case CadDbEntityBase entity:
				entity.DwgInFieldsInternal(filer);
				break;
			case CadDbObjectBase @object when dxf:
				@object.DxfInFieldsInternal(filer);
				break;
			default:
				((CadDbObjectBase)instance).DwgInFieldsInternal(filer);
				break;
		}
		return instance;
	}

	/// <summary>The host drops an entity: its MText cookies are released and its callback handle freed.</summary>
	internal void Destroy(CadDbEntityBase entity)
	{
		entity.DisposeInternal();
		if (_delegates.Remove(entity, out var delegates))
			delegates.Dispose();
	}

	private static StubObjectController Controller(CadDbEntityBase entity) => (StubObjectController)entity.DbEntityController;
}

/// <summary>What one regen of an entity did; the host's world and viewport draw.</summary>
internal sealed class StubDrawing : IGiWorldDraw, IGiViewportDraw, IGsMarkerController, IGiViewport, IGiSubEntityTraits,
	IGiContext, IGiViewportGeometry
{
	public DrawableAttributes Attributes { get; init; }
	public bool WorldDrawDone { get; set; }
	public bool ViewportDrawn { get; set; }
	public int? Grips { get; set; }
	public int CustomGrips { get; set; }

	/// <summary>What was drawn, in one plain line.</summary>
	public override string ToString()
		=> (Attributes & DrawableAttributes.DrawableIsInvisible) != 0 ? "invisible"
			: (ViewportDrawn ? "world and viewport draw" : "world draw") + (Grips is { } grips ? $", {grips} grip(s), {CustomGrips} custom grip(s)" : "");
	/// <summary>The lines the host drew to it itself (a part's edges).</summary>
	internal List<(CadPoint3D Start, CadPoint3D End)> Lines { get; } = [];
	IGiViewport IGiViewportDraw.Viewport() => this;
	IGiSubEntityTraits IGiViewportDraw.SubEntityTraits() => this;
	IGiContext IGiViewportDraw.Context() => this;
	IGiViewportGeometry IGiViewportDraw.ViewportGeometry() => this;
}

/// <summary>The host's DWG filer of one class: the values the object wrote, read back in the same order.</summary>
internal sealed class StubDbFiler(Type @class, IEnumerable<object> values = null) : IDbFiler
{
	private readonly List<object> _values = values?.ToList() ?? [];
	private int _read;

	internal Type Class { get; } = @class;
	internal IReadOnlyList<object> Values => _values;

	public void WriteDouble(double value) => _values.Add(value);
	public void WriteString(string value) => _values.Add(value ?? throw new ArgumentNullException(nameof(value)));
	public double ReadDouble() => Read<double>();
	public string ReadString() => Read<string>();

	private T Read<T>()
	{
		if (_read < _values.Count && _values[_read] is T value)
		{
			_read++;
			return value;
		}
		throw new InvalidDataException($"{Class.Name} reads a {typeof(T).Name} where its filer holds {(_read < _values.Count ? _values[_read].GetType().Name : "nothing")}.");
	}
}

/// <summary>
/// A custom entity or object in a database. Saving files the instance through its DwgOutFields
/// (DxfOutFields for a DXF file) into the record's fields ("Class", then one field a value);
/// opening makes the instance anew, attaches it and reads them back through its DwgInFields (DxfInFields).
/// </summary>
internal sealed class StubCustom : StubDbObject
{
	internal object Instance { get; private set; }

	internal StubObjectController Controller
		=> (StubObjectController)(Instance is CadDbEntityBase entity ? entity.DbEntityController : ((CadDbObjectBase)Instance).DbObjectController);

	internal StubCustom Attach(object instance)
	{
		Instance = instance;
		Controller.Record = this;
		return this;
	}

	internal void Save(StubCustomObjects objects, bool dxf)
	{
		var filer = objects.DwgOut((ICadDbObjectInternal)Instance, dxf);
		Fields.Clear();
		Fields["Class"] = filer.Class.FullName;
		for (var i = 0; i < filer.Values.Count; i++)
			Fields[i.ToString(System.Globalization.CultureInfo.InvariantCulture)] = filer.Values[i];
	}

	internal void Load(StubCustomObjects objects, bool dxf)
		=> objects.DwgIn(new StubDbFiler(objects.ClassNamed(Get<string>("Class")), Fields.Where(f => f.Key != "Class").Select(f => f.Value)), this, dxf);
}

/// <summary>
/// The host side of a custom object: open count, erase state, database, and the native wrapper.
/// </summary>
internal class StubObjectController(StubCustomObjects objects, object owner) : IDbObjectController, INativeObjectWrapper
{
	private readonly nint _nativeInstance = objects.NextHandle();
	private bool _isErased;

	/// <summary>The object's record, once it is in a database.</summary>
	internal StubCustom Record { get; set; }
	internal bool UndoRecordingDisabled { get; private set; }
	internal int GraphicsModifiedCount { get; private set; }

	public ObjectId ObjectId => Record?.Id ?? default;
	public bool IsOpen => OpenCount > 0;
	public int OpenCount { get; private set; }
	public INativeObjectWrapper NativeObject => this;
	nint INativeObjectWrapper.NativeInstance => _nativeInstance;

	public CadDatabaseCookie GetDatabase()
		=> new(Record?.Database ?? throw new InvalidOperationException("The object is in no database."));

	public void WasOpened() => Open(OpenMode.ForWrite);

	/// <summary>An open of the object in a database is an open of its record, which raises the reactors' moments.</summary>
	internal void Open(OpenMode mode)
	{
		OpenCount++;
		Record?.Open(mode);
	}

	public void Close()
	{
		if (OpenCount == 0)
			throw new InvalidOperationException("The object is not open.");
		OpenCount--;
		Record?.CloseOnce();
	}

	public ObjectId OwnerId() => Record?.Owner ?? default;

	/// <summary>A new object, not yet in a database, is open for write to its maker.</summary>
	public void AssertReadEnabled()
	{
		if (Record != null && !IsOpen)
			throw new InvalidOperationException("The object is not open for read.");
	}

	public void AssertWriteEnabled(bool autoUndo = true, bool recordModified = true)
	{
		AssertReadEnabled();
		if (_isErased)
			throw new InvalidOperationException("The object was erased.");
	}

	/// <summary>PreErase may refuse; then SubErase runs and the state changes.</summary>
	public void Erase(bool erasing)
	{
		if (erasing == _isErased)
			return;
		var proceed = owner switch
		{
			CadDbEntityBase entity => entity.PreEraseInternal(erasing),
			CadDbObjectBase @object => @object.PreEraseInternal(erasing),
			_ => true,
		};
		if (!proceed)
			return;
		if (owner is CadDbEntityBase e)
			e.SubEraseInternal(erasing);
		else if (owner is CadDbObjectBase o)
			o.SubEraseInternal(erasing);
		_isErased = erasing;
		if (Record != null)
			Record.Erased = erasing;
	}

	public bool IsErased() => _isErased;

	public bool TryDisableUndoRecording(bool disable)
	{
		UndoRecordingDisabled = disable;
		return true;
	}

	public bool IsAProxy() => false;

	public void RecordGraphicsModified(bool graphicsModified = true)
	{
		if (graphicsModified)
			GraphicsModifiedCount++;
	}
}

/// <summary>The host side of a custom entity: its properties, and the queries that call the entity's hooks.</summary>
internal sealed class StubEntityController(StubCustomObjects objects, CadDbEntityBase entity)
	: StubObjectController(objects, entity), IDbEntityController
{
	private Color _color;
	private LineWeight _lineWeight;
	private string _layer = "0";
	private ObjectId _layerId;

	public DbExtents GetGeomExtents()
		=> entity.SubGetGeomExtentsInternal() ?? throw new InvalidOperationException("The entity has no extents.");

	public CadPoint3D[] GetGripPoints() => entity.SubGetGripPointsInternal();

	public CadPoint3D[] GetOsnapPoints(OsnapMode osnapMode, GsMarker gsSelectionMark, CadPoint3D pickPoint, CadPoint3D lastPoint, CadMatrix3D viewXform)
		=> entity.SubGetOsnapPointsInternal(osnapMode, gsSelectionMark, pickPoint, lastPoint, viewXform);

	public void MoveGripPointsAt(int[] indices, CadVector3D offset)
	{
		AssertWriteEnabled();
		entity.SubMoveGripPointsAtInternal(indices, offset);
		RecordGraphicsModified();
	}

	public Color Color() => _color;
	public void SetColor(Color color) => _color = color;
	internal Transparency Transparency { get; private set; }
	public void SetTransparency(Transparency transparency) => Transparency = transparency;
	public ObjectId LayerId() => _layerId;
	public string Layer() => _layer;
	public void SetLayer(ObjectId layerId, bool doSubEntities = true, bool allowHiddenLayer = false) => _layerId = layerId;

	public void SetLayer(string layerName, bool doSubEntities = true, bool allowHiddenLayer = false)
	{
		entity.OnSetLayerInternal(layerName, doSubEntities, allowHiddenLayer);
		_layer = layerName;
	}

	public LineWeight LineWeight() => _lineWeight;
	public void SetLineWeight(LineWeight lineWeight, bool doSubEntities = true) => _lineWeight = lineWeight;
}
