// Stand-in CAD host: parametric 3D parts kept in memory. Not a CAD system.
using System.Globalization;
using System.Text;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.ParametricModeling;

namespace Galmeria.Cad.Stub;

/// <summary>
/// One parametric part of the stand-in: variables with expressions, and planar sketches whose
/// closed contours (polylines, circles) are extruded along the sketch normal by the sketch's depth
/// expression. Its bytes are plain UTF-8 text, one record a line, fields split by '|':
/// <code>
/// PART name
/// VAR variableGuid|name|description|expression
/// SKETCH name|normal|axis1|axis2|depthExpression
/// LINE start|end  or  CIRCLE center|radius  or  POLYLINE point|point|...
/// </code>
/// Points and vectors are "x,y,z"; expressions are arithmetic (+ - * / parentheses) over numbers
/// and variable names.
/// </summary>
internal sealed class StubPart
{
	private StubPart(string name) => Name = name;

	internal Guid Id { get; } = Guid.NewGuid();
	internal string Name { get; }
	internal ObjectId EntityId { get; set; }
	internal ObjectId BlockTableRecordId { get; set; }
	internal Color Color { get; set; }
	internal Transparency Transparency { get; set; } = Transparency.ByLayer();
	internal List<(Guid Id, string Name, string Description, string Expression)> Variables { get; } = [];
	internal List<(PlanarSketch Sketch, string Depth)> Sketches { get; } = [];

	/// <summary>The extruded contours as last rebuilt: base outline (closed) and extrusion vector.</summary>
	internal List<(CadPoint3D[] Outline, CadVector3D Extrusion, double Area, double Perimeter, CircleOutline Circle)> Solids { get; } = [];

	internal sealed record CircleOutline(CadPoint3D Center, double Radius, CadVector3D Normal);

	/// <summary>The sides of the polygon that stands for a circle in the part's meshes.</summary>
	private const int CircleSegments = 32;

	/// <summary>The part the bytes describe; null when they describe none or it does not evaluate.</summary>
	internal static StubPart Parse(byte[] data)
	{
		try
		{
			return ParseText(Encoding.UTF8.GetString(data));
		}
		catch (FormatException)
		{
			return null;
		}
	}

	private static StubPart ParseText(string text)
	{
		StubPart part = null;
		List<IPlanarSketchContour> contours = null;
		foreach (var line in text.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
		{
			var words = line.Split(' ', 2);
			var fields = words.Length > 1 ? words[1].Split('|') : [];
			switch (words[0], fields.Length)
			{
				case ("PART", 1) when part == null:
					part = new StubPart(fields[0]);
					break;
				case ("VAR", 4) when part != null && Guid.TryParse(fields[0], out var variableId):
					part.Variables.Add((variableId, fields[1], fields[2], fields[3]));
					break;
				case ("SKETCH", 5) when part != null:
					contours = [];
					var sketch = new PlanarSketch(Guid.NewGuid(), fields[0], Vector(fields[1]), Vector(fields[2]), Vector(fields[3]), contours);
					part.Sketches.Add((sketch, fields[4]));
					break;
				case ("LINE", 2) when contours != null:
					contours.Add(new LinePlanarSketchContour(Point(fields[0]), Point(fields[1])));
					break;
				case ("CIRCLE", 2) when contours != null:
					contours.Add(new CirclePlanarSketchContour(Point(fields[0]), Number(fields[1])));
					break;
				case ("POLYLINE", > 2) when contours != null:
					contours.Add(new PolylinePlanarSketchContour(fields.Select(Point).ToArray()));
					break;
				default:
					return null;
			}
		}
		return part != null && part.TryEvaluate(out _) ? part : null;
	}

	internal byte[] ToBytes()
	{
		var text = new StringBuilder($"PART {Name}\n");
		foreach (var v in Variables)
			text.Append($"VAR {v.Id}|{v.Name}|{v.Description}|{v.Expression}\n");
		foreach (var (sketch, depth) in Sketches)
		{
			text.Append($"SKETCH {sketch.Name}|{Text(sketch.Normal)}|{Text(sketch.Axis1)}|{Text(sketch.Axis2)}|{depth}\n");
			foreach (var contour in sketch.Contours)
				text.Append(contour switch
				{
					LinePlanarSketchContour l => $"LINE {Text(l.StartPoint)}|{Text(l.EndPoint)}\n",
					CirclePlanarSketchContour c => $"CIRCLE {Text(c.Center)}|{c.Radius.ToString("R", CultureInfo.InvariantCulture)}\n",
					PolylinePlanarSketchContour p => $"POLYLINE {string.Join('|', p.Points.Select(Text))}\n",
					_ => "",
				});
		}
		return Encoding.UTF8.GetBytes(text.ToString());
	}

	internal ParametricModelingImportResult ImportResult()
	{
		TryEvaluate(out var values);
		return new ParametricModelingImportResult(Name, Id, Variables.Select(v => GetVariable(v.Id, values)).ToList(),
			Sketches.Select(s => s.Sketch).ToList());
	}

	internal Variable GetVariable(Guid variableId, Dictionary<string, double> values = null)
	{
		if (values == null && !TryEvaluate(out values))
			return null;
		var index = Variables.FindIndex(v => v.Id == variableId);
		if (index < 0)
			return null;
		var v = Variables[index];
		return new Variable(v.Id, v.Name, v.Description, v.Expression, values[v.Name]);
	}

	/// <summary>Sets the expression if the part still evaluates with it; else keeps the old one.</summary>
	internal bool TrySetExpression(Guid variableId, string expression)
	{
		var index = Variables.FindIndex(v => v.Id == variableId);
		if (index < 0)
			return false;
		var old = Variables[index];
		Variables[index] = old with { Expression = expression };
		if (TryEvaluate(out _))
			return true;
		Variables[index] = old;
		return false;
	}

	/// <summary>Extrudes the closed contours by the current values.</summary>
	internal void Rebuild()
	{
		Solids.Clear();
		TryEvaluate(out var values);
		foreach (var (sketch, depthExpression) in Sketches)
		{
			var normal = Geometry.Unit(sketch.Normal);
			var extrusion = Geometry.Scale(normal, new Expression(depthExpression, name => values[name]).Evaluate());
			foreach (var contour in sketch.Contours)
			{
				if (contour is PolylinePlanarSketchContour polyline)
				{
					var outline = polyline.Points[^1] == polyline.Points[0] ? polyline.Points.Take(polyline.Points.Count - 1).ToArray() : polyline.Points.ToArray();
					var perimeter = outline.Select((p, i) => Geometry.Distance(p, outline[(i + 1) % outline.Length])).Sum();
					Solids.Add((outline, extrusion, Geometry.PolygonArea(outline), perimeter, null));
				}
				else if (contour is CirclePlanarSketchContour circle)
					Solids.Add(([circle.Center], extrusion, Math.PI * circle.Radius * circle.Radius, 2 * Math.PI * circle.Radius,
						new CircleOutline(circle.Center, circle.Radius, normal)));
			}
		}
	}

	internal DbExtents Extents()
	{
		var min = new double[] { double.MaxValue, double.MaxValue, double.MaxValue };
		var max = new double[] { double.MinValue, double.MinValue, double.MinValue };
		foreach (var solid in Solids)
			foreach (var basePoint in solid.Outline)
				foreach (var point in new[] { basePoint, Geometry.Add(basePoint, solid.Extrusion) })
				{
					var c = Geometry.Coordinates(point);
					var n = solid.Circle == null ? [0, 0, 0] : Geometry.Coordinates(solid.Circle.Normal);
					for (var k = 0; k < 3; k++)
					{
						// A circle reaches r·sqrt(1 - n_k²) from its center along axis k.
						var reach = solid.Circle == null ? 0 : solid.Circle.Radius * Math.Sqrt(Math.Max(0, 1 - n[k] * n[k]));
						min[k] = Math.Min(min[k], c[k] - reach);
						max[k] = Math.Max(max[k], c[k] + reach);
					}
				}
		return Solids.Count == 0 ? DbExtents.Zero
			: new DbExtents(new CadPoint3D(min[0], min[1], min[2]), new CadPoint3D(max[0], max[1], max[2]));
	}

	/// <summary>
	/// Each extruded contour as a closed prism: the base outline (a circle as a polygon), then the
	/// same moved by the extrusion; its faces are the two caps and the sides.
	/// </summary>
	internal List<Mesh> Meshes() => Solids.Select(solid =>
	{
		var outline = solid.Circle is { } circle
			? StubEntityGeometry.Arc(new StubCircle().Set("Center", circle.Center).Set("Normal", circle.Normal).Set("Radius", circle.Radius), CircleSegments).SkipLast(1).ToArray()
			: solid.Outline;
		var n = outline.Length;
		List<int> faces = [n, .. Enumerable.Range(0, n).Reverse(), n, .. Enumerable.Range(n, n)];
		for (var i = 0; i < n; i++)
			faces.AddRange([4, i, (i + 1) % n, n + (i + 1) % n, n + i]);
		return new Mesh([.. outline, .. outline.Select(p => Geometry.Add(p, solid.Extrusion))], faces);
	}).ToList();

	/// <summary>Two caps and the sides of each extruded contour.</summary>
	internal double SurfaceArea() => Solids.Sum(s => 2 * s.Area + s.Perimeter * Geometry.Length(s.Extrusion));

	/// <summary>Evaluates all variables, each after those its expression names; false on an error or a cycle.</summary>
	private bool TryEvaluate(out Dictionary<string, double> values)
	{
		var result = new Dictionary<string, double>();
		var visiting = new HashSet<string>();
		double Value(string name)
		{
			if (result.TryGetValue(name, out var known))
				return known;
			var index = Variables.FindIndex(v => v.Name == name);
			if (index < 0 || !visiting.Add(name))
				throw new FormatException($"Unknown or cyclic variable {name}.");
			return result[name] = new Expression(Variables[index].Expression, Value).Evaluate();
		}
		try
		{
			foreach (var v in Variables)
				Value(v.Name);
			foreach (var (_, depth) in Sketches)
				new Expression(depth, Value).Evaluate();
			values = result;
			return true;
		}
		catch (FormatException)
		{
			values = null;
			return false;
		}
	}

	private static double Number(string text) => double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var value)
		? value : throw new FormatException($"Not a number: {text}");

	private static CadPoint3D Point(string text) => text.Split(',') is [var x, var y, var z]
		? new CadPoint3D(Number(x), Number(y), Number(z)) : throw new FormatException($"Not a point: {text}");

	private static CadVector3D Vector(string text) => Geometry.Vector(Point(text));

	private static string Text(CadPoint3D p) => string.Create(CultureInfo.InvariantCulture, $"{p.X:R},{p.Y:R},{p.Z:R}");

	private static string Text(CadVector3D v) => string.Create(CultureInfo.InvariantCulture, $"{v.X:R},{v.Y:R},{v.Z:R}");

	/// <summary>Arithmetic over numbers and names: + - * / and parentheses.</summary>
	private sealed class Expression(string text, Func<string, double> variable)
	{
		private int _position;

		internal double Evaluate()
		{
			var value = Sum();
			Skip();
			return _position == text.Length ? value : throw new FormatException($"Unexpected '{text[_position]}'.");
		}

		private double Sum()
		{
			var value = Product();
			while (Next('+') || Next('-'))
				value = text[_position - 1] == '+' ? value + Product() : value - Product();
			return value;
		}

		private double Product()
		{
			var value = Factor();
			while (Next('*') || Next('/'))
				value = text[_position - 1] == '*' ? value * Factor() : value / Factor();
			return value;
		}

		private double Factor()
		{
			if (Next('-'))
				return -Factor();
			if (Next('('))
			{
				var value = Sum();
				return Next(')') ? value : throw new FormatException("Missing ')'.");
			}
			Skip();
			var start = _position;
			if (start < text.Length && char.IsLetter(text[start]))
			{
				while (_position < text.Length && (char.IsLetterOrDigit(text[_position]) || text[_position] == '_'))
					_position++;
				return variable(text[start.._position]);
			}
			while (_position < text.Length && (char.IsDigit(text[_position]) || text[_position] == '.'))
				_position++;
			return Number(text[start.._position]);
		}

		private bool Next(char c)
		{
			Skip();
			if (_position >= text.Length || text[_position] != c)
				return false;
			_position++;
			return true;
		}

		private void Skip()
		{
			while (_position < text.Length && char.IsWhiteSpace(text[_position]))
				_position++;
		}
	}
}

/// <summary>Plain vector arithmetic on the library's points and vectors.</summary>
internal static class Geometry
{
	internal static double[] Coordinates(CadPoint3D p) => [p.X, p.Y, p.Z];
	internal static double[] Coordinates(CadVector3D v) => [v.X, v.Y, v.Z];
	internal static CadVector3D Vector(CadPoint3D p) => new(p.X, p.Y, p.Z);
	internal static CadVector3D Vector(CadPoint3D from, CadPoint3D to) => new(to.X - from.X, to.Y - from.Y, to.Z - from.Z);
	internal static CadPoint3D Add(CadPoint3D p, CadVector3D v) => new(p.X + v.X, p.Y + v.Y, p.Z + v.Z);
	internal static CadVector3D Scale(CadVector3D v, double s) => new(v.X * s, v.Y * s, v.Z * s);
	internal static double Dot(CadVector3D a, CadVector3D b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;
	internal static CadVector3D Cross(CadVector3D a, CadVector3D b) => new(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
	internal static double Length(CadVector3D v) => Math.Sqrt(Dot(v, v));
	internal static CadVector3D Unit(CadVector3D v) => Scale(v, 1 / Length(v));
	internal static double Distance(CadPoint3D a, CadPoint3D b) => Length(Vector(a, b));

	/// <summary>The area of a planar polygon in space (Newell's method).</summary>
	internal static double PolygonArea(IReadOnlyList<CadPoint3D> points)
	{
		var sum = new CadVector3D(0, 0, 0);
		for (var i = 0; i < points.Count; i++)
		{
			var c = Cross(Vector(points[i]), Vector(points[(i + 1) % points.Count]));
			sum = new CadVector3D(sum.X + c.X, sum.Y + c.Y, sum.Z + c.Z);
		}
		return Length(sum) / 2;
	}
}
