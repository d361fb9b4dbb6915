// Stand-in CAD host: selection of a document's entities by their extents. Not a CAD system: it
// looks only at the extents' rectangles in the XY plane.
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.CustomObjects;
using Galmeria.CadInterop.Objects.Primitives;
using Nanosoft.Collections.WriteProtected.Constant.List;

namespace Galmeria.Cad.Stub;

/// <summary>
/// Picks the entities of the model space of a database by the rectangles of their extents. Points
/// are typed on the command line as for a point prompt; a null line or Ctrl+C cancels. A window
/// takes the entities wholly inside, a crossing also those it touches, a fence those it crosses.
/// A selection that finds nothing gives false and the empty set, unless empty is allowed.
/// </summary>
internal sealed class StubSelection(StubCadHost host, StubDatabase database)
{
	private const string Cancel = "\u0003";

	private readonly record struct Box(double MinX, double MinY, double MaxX, double MaxY)
	{
		public static Box Of(CadPoint3D a, CadPoint3D b)
			=> new(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Max(a.X, b.X), Math.Max(a.Y, b.Y));

		public static Box Of(IEnumerable<CadPoint3D> points)
		{
			var list = points.ToList();
			return new(list.Min(p => p.X), list.Min(p => p.Y), list.Max(p => p.X), list.Max(p => p.Y));
		}

		public bool Contains(double x, double y, double margin = 0)
			=> x >= MinX - margin && x <= MaxX + margin && y >= MinY - margin && y <= MaxY + margin;
		public bool Contains(Box other) => Contains(other.MinX, other.MinY) && Contains(other.MaxX, other.MaxY);
		public bool Touches(Box other) => other.MinX <= MaxX && other.MaxX >= MinX && other.MinY <= MaxY && other.MaxY >= MinY;

		public CadPoint3D[] Corners => [new(MinX, MinY, 0), new(MaxX, MinY, 0), new(MaxX, MaxY, 0), new(MinX, MaxY, 0)];

		/// <summary>Whether the segment has a point in the box (Liang-Barsky clipping).</summary>
		public bool IsCrossedBy(CadPoint3D a, CadPoint3D b)
		{
			double enter = 0, leave = 1;
			var (dx, dy) = (b.X - a.X, b.Y - a.Y);
			foreach (var (p, q) in new[] { (-dx, a.X - MinX), (dx, MaxX - a.X), (-dy, a.Y - MinY), (dy, MaxY - a.Y) })
			{
				if (p == 0)
				{
					if (q < 0)
						return false;
					continue;
				}
				var t = q / p;
				if (p < 0)
					enter = Math.Max(enter, t);
				else
					leave = Math.Min(leave, t);
			}
			return enter <= leave;
		}
	}

	/// <summary>
	/// The entities of the model space with the rectangles of their extents, in drawing order, custom
	/// ones too. An entity without extents (one with no points yet) can't be selected.
	/// </summary>
	private IEnumerable<(ObjectId Id, Box Box)> Entities()
		=> database.OwnedBy(database.ModelSpaceId).Select(o => (o.Id, Box: o is ICadDbEntity or StubCustom { Instance: CadDbEntityBase } ? BoxOf(o) : null))
			.Where(e => e.Box != null).Select(e => (e.Id, e.Box.Value));

	/// <summary>
	/// The rectangle of an entity's extents; a block reference's holds the rectangles of its block's
	/// entities where it places them; a custom entity's comes from its SubGetGeomExtents hook.
	/// </summary>
	private Box? BoxOf(StubDbObject entity)
	{
		if (entity is StubCustom custom)
			return ((CadDbEntityBase)custom.Instance).SubGetGeomExtentsInternal() is { } own ? Box.Of(own.MinPoint, own.MaxPoint) : null;
		if (entity is StubBlockReference)
		{
			var boxes = Nested(entity).Select(n => n.Box).ToList();
			return boxes.Count == 0 ? null : Box.Of(boxes.SelectMany(b => b.Corners));
		}
		try
		{
			var extents = ((ICadDbEntity)entity).GetGeomExtents();
			return Box.Of(extents.MinPoint, extents.MaxPoint);
		}
		catch (InvalidOperationException)
		{
			return null;
		}
	}

	/// <summary>The entities of a block reference's block, with their rectangles where the reference places them.</summary>
	private IEnumerable<(ObjectId Id, Box Box)> Nested(StubDbObject reference)
	{
		var transformation = reference.Get<CadMatrix3D>("Transformation");
		foreach (var child in database.OwnedBy(reference.Get<ObjectId>("BlockTableRecord")))
		{
			if (BoxOf(child) is { } box)
				yield return (child.Id, Box.Of(box.Corners.Select(c => StubEntityGeometry.Transform(transformation, c))));
		}
	}

	/// <summary>The entities whose extents, grown by the margin, hold the point, the last drawn first.</summary>
	internal ObjectId[] At(CadPoint3D point, double margin = 0)
		=> Entities().Where(e => e.Box.Contains(point.X, point.Y, margin)).Select(e => e.Id).Reverse().ToArray();

	private static bool Result(IEnumerable<ObjectId> ids, bool allowEmpty, out SelectionSet selectionSet)
	{
		var list = ids.Distinct().ToList();
		selectionSet = list.Count > 0 ? new SelectionSet(list) : SelectionSet.Empty;
		return list.Count > 0 || allowEmpty;
	}

	internal bool Window(CadPoint3D min, CadPoint3D max, out SelectionSet selectionSet)
		=> Result(Entities().Where(e => Box.Of(min, max).Contains(e.Box)).Select(e => e.Id), false, out selectionSet);

	internal bool Crossing(CadPoint3D min, CadPoint3D max, out SelectionSet selectionSet)
		=> Result(Entities().Where(e => Box.Of(min, max).Touches(e.Box)).Select(e => e.Id), false, out selectionSet);

	internal bool WindowPolygon(CadPoint3D[] polygon, out SelectionSet selectionSet)
		=> Result(Entities().Where(e => e.Box.Corners.All(c => IsInside(polygon, c))
			&& !Edges(polygon, true).Any(s => CrossesInterior(e.Box, s.A, s.B))).Select(e => e.Id), false, out selectionSet);

	internal bool CrossingPolygon(CadPoint3D[] polygon, out SelectionSet selectionSet)
		=> Result(Entities().Where(e => e.Box.Corners.Any(c => IsInside(polygon, c))
			|| Edges(polygon, true).Any(s => e.Box.IsCrossedBy(s.A, s.B))).Select(e => e.Id), false, out selectionSet);

	internal bool Fence(CadPoint3D[] fence, out SelectionSet selectionSet)
		=> Result(Entities().Where(e => Edges(fence, false).Any(s => e.Box.IsCrossedBy(s.A, s.B))).Select(e => e.Id), false, out selectionSet);

	/// <summary>
	/// Asks for a point and picks the entity under it that was drawn last. At any level, a block
	/// reference's item has the path to the entity of its block under the point.
	/// </summary>
	internal bool SelectOne(string prompt, bool anyLevel, out SelectionItem selectionItem)
	{
		selectionItem = default;
		while (Ask(prompt, out var answer))
		{
			if (StubInput.TryParsePoint(answer, null, out var point) && At(point) is [var id, ..])
			{
				var nested = anyLevel && database.Find(id) is StubBlockReference reference
					? Nested(reference).LastOrDefault(n => n.Box.Contains(point.X, point.Y)).Id : default;
				selectionItem = nested.IsNull ? new SelectionItem(id)
					: new SelectionItem(id, new[] { new FullSubentityPath([id, nested], SubentityType.Null, new GsMarker(0)) }.ToConstantList());
				return true;
			}
			host.Output.WriteLine(StubInput.TryParsePoint(answer, null, out _) ? "Nothing found." : "Invalid input.");
		}
		return false;
	}

	/// <summary>
	/// Asks for objects until an empty line: a point picks the entity under it, two points "x,y x,y"
	/// make a box.
	/// </summary>
	internal bool SelectMany(string prompt, bool allowEmpty, out SelectionSet selectionSet)
	{
		var ids = new List<ObjectId>();
		while (true)
		{
			host.Output.WriteLine(prompt);
			var answer = host.ReadLine()?.Trim();
			if (answer is null or Cancel)
				return Result([], false, out selectionSet);
			if (answer.Length == 0)
				return Result(ids, allowEmpty, out selectionSet);
			var corners = answer.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (corners.Length == 1 && StubInput.TryParsePoint(corners[0], null, out var point))
				ids.AddRange(At(point).Take(1));
			else if (corners.Length == 2 && TryBox(corners[0], corners[1], out var found))
				ids.AddRange(found.Items.AsEnumerable().Select(i => i.Id));
			else
				host.Output.WriteLine("Invalid input.");
			host.Output.WriteLine($"{ids.Distinct().Count()} found");
		}
	}

	/// <summary>Asks for two corners: from left to right a window, from right to left a crossing.</summary>
	internal bool InBox(string prompt, bool allowEmpty, out SelectionSet selectionSet)
	{
		selectionSet = SelectionSet.Empty;
		if (!AskPoint(prompt, out var first) || !AskPoint("Other corner:", out var second))
			return false;
		return (first.X <= second.X ? Window(first, second, out selectionSet) : Crossing(first, second, out selectionSet)) || allowEmpty;
	}

	private bool TryBox(string first, string second, out SelectionSet selectionSet)
	{
		selectionSet = SelectionSet.Empty;
		if (!StubInput.TryParsePoint(first, null, out var a) || !StubInput.TryParsePoint(second, null, out var b))
			return false;
		_ = a.X <= b.X ? Window(a, b, out selectionSet) : Crossing(a, b, out selectionSet);
		return true;
	}

	private bool Ask(string prompt, out string answer)
	{
		host.Output.WriteLine(prompt);
		answer = host.ReadLine()?.Trim();
		return answer is not (null or Cancel or "");
	}

	private bool AskPoint(string prompt, out CadPoint3D point)
	{
		point = default;
		while (Ask(prompt, out var answer))
		{
			if (StubInput.TryParsePoint(answer, null, out point))
				return true;
			host.Output.WriteLine("Invalid input.");
		}
		return false;
	}

	/// <summary>The segments of a polyline, closed for a polygon.</summary>
	private static IEnumerable<(CadPoint3D A, CadPoint3D B)> Edges(CadPoint3D[] points, bool closed)
	{
		for (var i = 0; i + 1 < points.Length; i++)
			yield return (points[i], points[i + 1]);
		if (closed && points.Length > 2)
			yield return (points[^1], points[0]);
	}

	/// <summary>Even-odd rule in the XY plane.</summary>
	private static bool IsInside(CadPoint3D[] polygon, CadPoint3D point)
	{
		var inside = false;
		foreach (var (a, b) in Edges(polygon, true))
		{
			if (a.Y > point.Y != b.Y > point.Y && point.X < a.X + (point.Y - a.Y) * (b.X - a.X) / (b.Y - a.Y))
				inside = !inside;
		}
		return inside;
	}

	/// <summary>Whether the segment passes through the inside of the box, not only along its border.</summary>
	private static bool CrossesInterior(Box box, CadPoint3D a, CadPoint3D b)
	{
		var inner = box with { MinX = box.MinX + Epsilon(box), MinY = box.MinY + Epsilon(box), MaxX = box.MaxX - Epsilon(box), MaxY = box.MaxY - Epsilon(box) };
		return inner.MinX <= inner.MaxX && inner.MinY <= inner.MaxY && inner.IsCrossedBy(a, b);
	}

	private static double Epsilon(Box box) => 1e-9 * Math.Max(1, Math.Max(box.MaxX - box.MinX, box.MaxY - box.MinY));
}
