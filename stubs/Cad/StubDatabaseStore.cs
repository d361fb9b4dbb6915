// Stand-in CAD host: the object store of a drawing database, its copies and its plain text file.
// Not a CAD system.
using System.Globalization;
using System.Text;
using Galmeria.CadInterop.Objects.CustomObjects;
using Galmeria.CadInterop.Objects.Primitives;

namespace Galmeria.Cad.Stub;

/// <summary>
/// The objects of a database by id, in the order they were added: a block table with model space,
/// the symbol tables (layers with "0", text styles, linetypes, dim styles) and the named objects
/// dictionary. Copies (wblock, insert, deep clone) and the drawing file live here.
/// </summary>
internal sealed partial class StubDatabase
{
	private static long s_lastId;
	private readonly List<StubDbObject> _objects = [];
	private readonly Dictionary<ObjectId, StubDbObject> _byId = [];

	internal StubPrimitivesFactory Factory { get; }
	internal double LtScale { get; set; } = 1;
	internal CadPoint3D InsertionBase { get; set; }
	internal bool IsUndoRecording { get; set; } = true;
	internal string FileName { get; set; }
	internal int Saves { get; set; }
	internal StubIdMapping LastClone { get; set; }

	internal ObjectId BlockTableId => Root<StubBlockTable>();
	internal ObjectId ModelSpaceId => FindRecord(BlockTableId, ModelSpace).Id;
	internal ObjectId LayerTableId => Root<StubLayerTable>();
	internal ObjectId TextStyleTableId => Root<StubTextStyleTable>();
	internal ObjectId LineTypeTableId => Root<StubLineTypeTable>();
	internal ObjectId DimStyleTableId => Root<StubDimStyleTable>();
	internal ObjectId NamedObjectsId => Root<StubDictionary>();
	internal IReadOnlyList<StubDbObject> Objects => _objects;

	internal const string ModelSpace = "*Model_Space";
	/// <summary>Records every database has: they are never purged.</summary>
	internal static readonly string[] DefaultRecords = ["0", "Standard", "ByBlock", "ByLayer", "Continuous", ModelSpace];

	private void AddDefaults()
	{
		var blockTable = Append(new StubBlockTable(), default);
		Append(new StubBlockTableRecord().Set("Name", ModelSpace), blockTable.Id);
		Append(new StubLayerTableRecord().Set("Name", "0"), Append(new StubLayerTable(), default).Id);
		Append(new StubTextStyleTableRecord().Set("Name", "Standard"), Append(new StubTextStyleTable(), default).Id);
		var lineTypes = Append(new StubLineTypeTable(), default);
		foreach (var name in new[] { "ByBlock", "ByLayer", "Continuous" })
			Append(new StubLineTypeTableRecord().Set("Name", name), lineTypes.Id);
		Append(new StubDimStyleTableRecord().Set("Name", "Standard"), Append(new StubDimStyleTable(), default).Id);
		Append(new StubDictionary(), default);
	}

	private ObjectId Root<T>() where T : StubDbObject => _objects.First(o => o is T && o.Owner.IsNull).Id;

	/// <summary>Gives the object a new id unique in the host and adds it under its owner.</summary>
	internal StubDbObject Append(StubDbObject @object, ObjectId owner)
	{
		if (!@object.Id.IsNull)
			throw new InvalidOperationException($"{@object.Kind} {@object.Id} is already in a database.");
		@object.Id = new ObjectId((nint)Interlocked.Increment(ref s_lastId));
		@object.Database = this;
		@object.Owner = owner;
		_objects.Add(@object);
		_byId.Add(@object.Id, @object);
		_host.Gate?.DatabaseProvider.AddObjectId(Id, @object.Id);
		_host.ObjectReactors?.Appended(this, @object);
		return @object;
	}

	/// <summary>A new object made by an entry goes where its kind belongs.</summary>
	internal void AppendNew(StubDbObject @object)
	{
		switch (@object)
		{
			case StubEntity or StubCustom { Instance: CadDbEntityBase }:
				Append(@object, ModelSpaceId);
				break;
			case StubBlockTableRecord:
				((StubSymbolTable)Find(BlockTableId)).AddRecord(@object);
				break;
			case StubLayerTableRecord:
				((StubSymbolTable)Find(LayerTableId)).AddRecord(@object);
				break;
			case StubTextStyleTableRecord:
				((StubSymbolTable)Find(TextStyleTableId)).AddRecord(@object);
				break;
			case StubLineTypeTableRecord:
				((StubSymbolTable)Find(LineTypeTableId)).AddRecord(@object);
				break;
			case StubDimStyleTableRecord:
				((StubSymbolTable)Find(DimStyleTableId)).AddRecord(@object);
				break;
			default:
				// Other objects become anonymous entries of the named objects dictionary.
				var dictionary = Find(NamedObjectsId);
				Append(@object, dictionary.Id);
				dictionary.Set($"*{@object.Kind}{@object.Id.Value}", @object.Id);
				break;
		}
	}

	internal StubDbObject Find(ObjectId id) => _byId.GetValueOrDefault(id);

	/// <summary>The instances of the custom entities among the ids.</summary>
	internal IEnumerable<CadDbEntityBase> CustomEntities(IEnumerable<ObjectId> ids)
		=> ids.Select(Find).OfType<StubCustom>().Select(c => c.Instance).OfType<CadDbEntityBase>();

	/// <summary>The objects the owner holds that are not erased.</summary>
	internal IEnumerable<StubDbObject> OwnedBy(ObjectId owner) => _objects.Where(o => o.Owner == owner && !o.Erased);

	internal StubDbObject FindRecord(ObjectId table, string name) => OwnedBy(table).FirstOrDefault(o => o.Get<string>("Name") == name);

	private void Clear()
	{
		_objects.Clear();
		_byId.Clear();
	}

	/// <summary>
	/// Copies the objects, with all they own, under the owner in the destination; the copies get
	/// new ids and their references to copied objects follow; the reactors of each original hear
	/// it copied. Returns original id to copy id.
	/// </summary>
	internal Dictionary<ObjectId, ObjectId> CopyObjects(IEnumerable<StubDbObject> objects, StubDatabase destination, ObjectId owner, CadMatrix3D? transform = null)
	{
		var map = new Dictionary<ObjectId, ObjectId>();
		var copies = new List<StubDbObject>();
		void Copy(StubDbObject source, ObjectId copyOwner)
		{
			var copy = (StubDbObject)Activator.CreateInstance(source.GetType(), true)!;
			foreach (var (name, value) in source.Fields)
				copy.Fields[name] = transform is { } m ? Transform(value, m) : value;
			// A custom object's copy is a new instance of its class, filled by its CopyFrom hook.
			if (source is StubCustom { Instance: { } instance })
				((StubCustom)copy).Attach(_host.CustomObjects.Copy(instance, transform));
			destination.Append(copy, copyOwner);
			map[source.Id] = copy.Id;
			copies.Add(copy);
			foreach (var child in OwnedBy(source.Id).ToList())
				Copy(child, copy.Id);
		}
		foreach (var source in objects.ToList())
			Copy(source, owner);
		foreach (var copy in copies)
			Remap(copy, map);
		foreach (var (source, copy) in map)
			_host.ObjectReactors.Copied(Find(source), destination.Find(copy));
		return map;
	}

	private static void Remap(StubDbObject @object, IReadOnlyDictionary<ObjectId, ObjectId> map)
	{
		foreach (var (name, value) in @object.Fields.ToList())
			if (value is ObjectId id && map.TryGetValue(id, out var mapped))
				@object.Fields[name] = mapped;
	}

	/// <summary>A point or points transformed; a matrix (a block reference's) comes after the transform.</summary>
	internal static object Transform(object value, CadMatrix3D m) => value switch
	{
		CadPoint3D p => new CadPoint3D(
			m[0, 0] * p.X + m[0, 1] * p.Y + m[0, 2] * p.Z + m[0, 3],
			m[1, 0] * p.X + m[1, 1] * p.Y + m[1, 2] * p.Z + m[1, 3],
			m[2, 0] * p.X + m[2, 1] * p.Y + m[2, 2] * p.Z + m[2, 3]),
		CadPoint3D[] points => points.Select(p => (CadPoint3D)Transform(p, m)).ToArray(),
		CadMatrix3D t => new CadMatrix3D(Enumerable.Range(0, 16).Select(k => Enumerable.Range(0, 4).Sum(j => m[k / 4, j] * t[j, k % 4])).ToArray()),
		_ => value,
	};

	/// <summary>A new database of the host holding a copy of all this database holds.</summary>
	internal StubDatabase CopyAll()
	{
		var copy = _host.Documents.NewDatabase();
		copy.Clear();
		copy.LtScale = LtScale;
		copy.InsertionBase = InsertionBase;
		CopyObjects(_objects.Where(o => o.Owner.IsNull && !o.Erased), copy, default);
		return copy;
	}

	/// <summary>A new database of the host with a copy of the entities in its model space.</summary>
	private StubDatabase Wblock(IEnumerable<StubDbObject> entities, CadPoint3D basePoint)
	{
		var copy = _host.Documents.NewDatabase();
		copy.InsertionBase = basePoint;
		CopyObjects(entities.Select(e => e is StubEntity or StubCustom { Instance: CadDbEntityBase } ? e : throw new ArgumentException("Only entities can be written out.")), copy, copy.ModelSpaceId);
		return copy;
	}

	/// <summary>A new block of this database holding a copy of the source block's entities.</summary>
	private ObjectId InsertBlock(string name, StubDatabase source, ObjectId sourceBlock)
	{
		var block = new StubBlockTableRecord().Set("Name", name);
		((StubSymbolTable)Find(BlockTableId)).AddRecord(block);
		source.CopyObjects(source.OwnedBy(sourceBlock), this, block.Id);
		return block.Id;
	}

	/// <summary>Copies the objects under the owner in the destination; the editor reactors hear of it.</summary>
	private void DeepClone(IReadOnlyList<ObjectId> ids, ObjectId owner, StubDatabase destination)
	{
		if (destination.Find(owner) == null)
			throw new ArgumentException($"The owner {owner} is not in the destination database.");
		var mapping = new StubIdMapping(Id, destination.Id, CopyObjects(ids.Select(id => Find(id) ?? throw new ArgumentException($"No object {id}.")), destination, owner));
		LastClone = mapping;
		using (var cookie = new DbIdMappingCookie(mapping))
			_host.Gate.EditorReactor.BeginDeepClone(destination, cookie);
		using (var cookie = new DbIdMappingCookie(mapping))
			_host.Gate.EditorReactor.EndDeepClone(cookie);
	}

	/// <summary>Undoes the last deep clone, erasing its copies, and gives its mapping.</summary>
	private IDbIdMapping AbortDeepClone()
	{
		var mapping = LastClone ?? throw new InvalidOperationException("No deep clone to abort.");
		LastClone = null;
		foreach (var copy in mapping.Pairs.Values)
			_host.Documents.FindObject(copy).Erased = true;
		using (var cookie = new DbIdMappingCookie(mapping))
			_host.Gate.EditorReactor.AbortDeepClone(cookie);
		return mapping;
	}

	/// <summary>
	/// Erases the symbol records and blocks nothing refers to (by id, or entities by layer or
	/// linetype name), except the records every database has; returns their ids.
	/// </summary>
	private ObjectId[] Purge()
	{
		var tables = new[] { BlockTableId, LayerTableId, TextStyleTableId, LineTypeTableId, DimStyleTableId };
		var live = _objects.Where(o => !o.Erased).ToList();
		var purged = tables.SelectMany(OwnedBy)
			.Where(record => !DefaultRecords.Contains(record.Get<string>("Name")))
			.Where(record => !OwnedBy(record.Id).Any() && !live.Any(o => o.Fields.Values.Contains(record.Id)
				|| o is StubEntity e && (record is StubLayerTableRecord && e.LayerName == record.Get<string>("Name")
					|| record is StubLineTypeTableRecord && e.Get<string>("LineType") == record.Get<string>("Name"))))
			.ToList();
		foreach (var record in purged)
			record.Erased = true;
		return purged.Select(r => r.Id).ToArray();
	}

	/// <summary>
	/// Mends what is broken: an entity on a layer that is no more goes to layer "0", a dictionary
	/// entry of an object that is no more is removed.
	/// </summary>
	private void Audit()
	{
		foreach (var entity in _objects.OfType<StubEntity>().Where(e => !e.Erased && FindRecord(LayerTableId, e.LayerName) == null))
			entity.Set("Layer", "0");
		foreach (var dictionary in _objects.OfType<StubDictionary>().Where(d => !d.Erased))
			foreach (var (key, value) in dictionary.Fields.ToList())
				if (value is ObjectId id && Find(id) is not { Erased: false })
					dictionary.Fields.Remove(key);
	}

	/// <summary>
	/// Writes the drawing file: a header line, then one line per object that is not erased. Custom
	/// objects are filed through their DXF hooks when the name ends in ".dxf", else their DWG hooks.
	/// </summary>
	internal void Write(string path)
	{
		foreach (var custom in _objects.OfType<StubCustom>().Where(o => !o.Erased))
			custom.Save(_host.CustomObjects, IsDxf(path));
		var text = new StringBuilder();
		text.Append("StubDrawing\tLtScale=").Append(Encode(LtScale)).Append("\tInsertionBase=").AppendLine(Encode(InsertionBase));
		foreach (var @object in _objects.Where(o => !o.Erased))
		{
			text.Append(@object.Id.Value).Append('\t').Append(@object.Kind).Append('\t').Append(@object.Owner.Value);
			foreach (var (name, value) in @object.Fields)
				text.Append('\t').Append(Escape(name)).Append('=').Append(Encode(value));
			text.AppendLine();
		}
		File.WriteAllText(path, text.ToString());
	}

	/// <summary>Reads a drawing file into this database, in place of what it held; custom objects as <see cref="Write"/> filed them.</summary>
	internal void Read(string path)
	{
		var lines = File.ReadAllLines(path);
		if (!IsDrawingHeader(lines.FirstOrDefault()))
			throw new InvalidDataException($"{path} is not a drawing file.");
		Clear();
		var header = ParseFields(lines[0].Split('\t').Skip(1));
		LtScale = (double)header["LtScale"];
		InsertionBase = (CadPoint3D)header["InsertionBase"];
		var map = new Dictionary<ObjectId, ObjectId>();
		var owners = new List<(StubDbObject Object, ObjectId Owner)>();
		foreach (var line in lines.Skip(1).Where(l => l.Length > 0))
		{
			var parts = line.Split('\t');
			var type = typeof(StubDatabase).Assembly.GetType($"{typeof(StubDatabase).Namespace}.Stub{parts[1]}")
				?? throw new InvalidDataException($"Unknown object kind {parts[1]} in {path}.");
			var @object = (StubDbObject)Activator.CreateInstance(type, true)!;
			foreach (var (name, value) in ParseFields(parts.Skip(3)))
				@object.Fields[name] = value;
			Append(@object, default);
			map[new ObjectId(nint.Parse(parts[0], CultureInfo.InvariantCulture))] = @object.Id;
			owners.Add((@object, new ObjectId(nint.Parse(parts[2], CultureInfo.InvariantCulture))));
		}
		foreach (var (@object, owner) in owners)
		{
			@object.Owner = map.GetValueOrDefault(owner);
			Remap(@object, map);
		}
		foreach (var custom in _objects.OfType<StubCustom>())
			custom.Load(_host.CustomObjects, IsDxf(path));
	}

	internal static bool IsDrawingFile(string path) => IsDrawingHeader(File.ReadLines(path).FirstOrDefault());

	private static bool IsDrawingHeader(string line) => line?.StartsWith("StubDrawing\t", StringComparison.Ordinal) == true;

	private static bool IsDxf(string path) => path.EndsWith(".dxf", StringComparison.OrdinalIgnoreCase);

	private static Dictionary<string, object> ParseFields(IEnumerable<string> fields)
	{
		var result = new Dictionary<string, object>();
		foreach (var field in fields)
		{
			var equals = field.IndexOf('=');
			result[Unescape(field[..equals])] = Decode(field[(equals + 1)..]);
		}
		return result;
	}

	private static string Encode(object value) => value switch
	{
		double d => "D:" + Number(d),
		int i => "N:" + i.ToString(CultureInfo.InvariantCulture),
		bool b => "B:" + b,
		string s => "S:" + Escape(s),
		ObjectId id => "I:" + id.Value.ToString(CultureInfo.InvariantCulture),
		CadPoint3D p => "P:" + Numbers(p.X, p.Y, p.Z),
		CadVector3D v => "V:" + Numbers(v.X, v.Y, v.Z),
		CadMatrix3D m => "M:" + Numbers(Enumerable.Range(0, 16).Select(k => m[k / 4, k % 4]).ToArray()),
		CadPoint3D[] points => "PA:" + string.Join(';', points.Select(p => Numbers(p.X, p.Y, p.Z))),
		CadVector3D[] vectors => "VA:" + string.Join(';', vectors.Select(v => Numbers(v.X, v.Y, v.Z))),
		double[] numbers => "DA:" + Numbers(numbers),
		int[] numbers => "NA:" + string.Join(',', numbers),
		Enum e => "E:" + Convert.ToInt64(e, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture),
		_ => throw new NotSupportedException($"The drawing file can't hold a {value?.GetType().Name ?? "null"}."),
	};

	private static object Decode(string text)
	{
		var colon = text.IndexOf(':');
		var value = text[(colon + 1)..];
		double[] Doubles() => value.Length == 0 ? [] : value.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
		return text[..colon] switch
		{
			"D" => Doubles()[0],
			"N" => int.Parse(value, CultureInfo.InvariantCulture),
			"B" => bool.Parse(value),
			"S" => Unescape(value),
			"I" => new ObjectId(nint.Parse(value, CultureInfo.InvariantCulture)),
			"P" => new CadPoint3D(Doubles()[0], Doubles()[1], Doubles()[2]),
			"V" => new CadVector3D(Doubles()[0], Doubles()[1], Doubles()[2]),
			"M" => new CadMatrix3D(Doubles()),
			"PA" => value.Length == 0 ? Array.Empty<CadPoint3D>() : value.Split(';').Select(s => (CadPoint3D)Decode("P:" + s)).ToArray(),
			"VA" => value.Length == 0 ? Array.Empty<CadVector3D>() : value.Split(';').Select(s => (CadVector3D)Decode("V:" + s)).ToArray(),
			"DA" => Doubles(),
			"NA" => value.Length == 0 ? Array.Empty<int>() : value.Split(',').Select(s => int.Parse(s, CultureInfo.InvariantCulture)).ToArray(),
			"E" => long.Parse(value, CultureInfo.InvariantCulture),
			var tag => throw new InvalidDataException($"Unknown value tag {tag}."),
		};
	}

	private static string Number(double value) => value.ToString("R", CultureInfo.InvariantCulture);
	private static string Numbers(params double[] values) => string.Join(',', values.Select(Number));
	private static string Escape(string text) => text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("=", "\\e");
	private static string Unescape(string text)
	{
		var result = new StringBuilder();
		for (var i = 0; i < text.Length; i++)
		{
			if (text[i] != '\\' || i + 1 == text.Length)
			{
				result.Append(text[i]);
				continue;
			}
			result.Append(text[++i] switch { 't' => '\t', 'n' => '\n', 'e' => '=', var c => c });
		}
		return result.ToString();
	}
}

/// <summary>The pairs of a deep clone: original id to the copy's id.</summary>
internal sealed class StubIdMapping(CadDatabaseId original, CadDatabaseId destination, IReadOnlyDictionary<ObjectId, ObjectId> pairs) : IDbIdMapping
{
	internal IReadOnlyDictionary<ObjectId, ObjectId> Pairs => pairs;
	public CadDatabaseId OriginalDatabase => original;
	public CadDatabaseId DestinationDatabase => destination;
	public IEnumerator<DbIdPair> GetEnumerator() => pairs.Select(p => new DbIdPair(p.Key, p.Value)).GetEnumerator();
	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
}
