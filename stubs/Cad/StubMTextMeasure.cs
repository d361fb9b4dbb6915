// Stand-in CAD host: MText measuring. Not a CAD system: a plain measure from the text and its
// height, with a fixed glyph width and line spacing, wrapped at the box width when one is given.
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Objects.Primitives.MText;

namespace Galmeria.Cad.Stub;

/// <summary>The host's MText creator: measures the text; an empty text gives no MText.</summary>
internal sealed class StubMTextCreator : IMTextCreator
{
	MTextCookie IMTextCreator.TryCreate(MTextData textData)
		=> textData.Text.Length == 0 || textData.TextHeight <= 0 ? null : new MTextCookie(new StubMTextMeasure(textData));
}

/// <summary>A measured MText: paragraphs split at "\P" or new lines, words wrapped at the box width.</summary>
internal sealed class StubMTextMeasure : IMTextInternal
{
	/// <summary>The width of a glyph, and the distance between baselines, in text heights.</summary>
	internal const double GlyphWidth = 0.6, LineSpacing = 5.0 / 3;

	private readonly MTextData _data;
	private readonly double _width;
	private readonly double _height;

	internal StubMTextMeasure(MTextData data)
	{
		_data = data;
		var glyph = data.TextHeight * GlyphWidth;
		var lines = data.Text.Split(["\\P", "\n"], StringSplitOptions.None)
			.SelectMany(paragraph => Wrap(paragraph, data.Width is { } width ? Math.Max(1, (int)(width / glyph)) : int.MaxValue))
			.ToList();
		_width = lines.Max(line => line.Length) * glyph;
		_height = data.TextHeight * (1 + (lines.Count - 1) * LineSpacing);
	}

	internal bool IsDisposed { get; private set; }

	private static IEnumerable<string> Wrap(string paragraph, int columns)
	{
		var line = "";
		foreach (var word in paragraph.Split(' '))
		{
			if (line.Length > 0 && line.Length + 1 + word.Length > columns)
			{
				yield return line;
				line = word;
			}
			else
				line = line.Length == 0 ? word : line + " " + word;
		}
		yield return line;
	}

	double IMTextInternal.ActualWidth() => _width;

	double IMTextInternal.ActualHeight() => _height;

	/// <summary>The four corners of the text's box, placed by its attachment point along its direction.</summary>
	IReadOnlyList<CadPoint3D> IMTextInternal.GetBoundingPoints()
	{
		var x = Normalize(_data.Direction);
		var n = _data.Normal;
		var y = Normalize(new CadVector3D(n.Y * x.Z - n.Z * x.Y, n.Z * x.X - n.X * x.Z, n.X * x.Y - n.Y * x.X));
		var attachment = (int)_data.AttachmentPoint;
		// TopLeft..BottomRight are 0..8 by rows; the rest sit at the bottom left.
		var (column, row) = attachment <= 8 ? (attachment % 3, attachment / 3) : (0, 2);
		var left = -_width * column / 2;
		var top = _height * row / 2;
		CadPoint3D At(double u, double v) => new(_data.Location.X + u * x.X + v * y.X,
			_data.Location.Y + u * x.Y + v * y.Y, _data.Location.Z + u * x.Z + v * y.Z);
		return [At(left, top), At(left + _width, top), At(left, top - _height), At(left + _width, top - _height)];
	}

	private static CadVector3D Normalize(CadVector3D v)
	{
		var length = Math.Sqrt(v.X * v.X + v.Y * v.Y + v.Z * v.Z);
		return new CadVector3D(v.X / length, v.Y / length, v.Z / length);
	}

	public void Dispose() => IsDisposed = true;
}
