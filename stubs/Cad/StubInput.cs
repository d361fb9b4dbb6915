// Stand-in CAD host: prompts answered by the command line, and jigs. Not a CAD system.
using System.Globalization;
using Galmeria.CadInterop.Jiging;
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Services;

namespace Galmeria.Cad.Stub;

/// <summary>
/// Prompts answered by the next line of the command line. The prompt is written to the host's
/// output; a null line or Ctrl+C ("\u0003") cancels; an empty line is no input; an answer that
/// does not parse gets the prompt again. Points are "x,y,z" or "x,y" (or "@dx,dy,dz" from a start
/// point), angles are typed in degrees and returned in radians.
/// </summary>
internal sealed class StubInput(StubCadHost host) : IInputManager, IJigFactory
{
	private const string Cancel = "\u0003";

	bool IInputManager.TryGetPoint(CadDocumentCookie document, CadPoint3D startPoint, string prompt, bool isCadContext, out CadPoint3D point, out MonitorData monitorData)
		=> TryGetPoint(document, startPoint, prompt, out point, out monitorData);

	bool IInputManager.TryGetPoint(CadDocumentCookie document, string prompt, bool isCadContext, out CadPoint3D point, out MonitorData monitorData)
		=> TryGetPoint(document, null, prompt, out point, out monitorData);

	bool IInputManager.TryGetAngle(CadPoint3D startPoint, string prompt, bool isCadContext, out double angle)
		=> TryAsk(prompt, answer => TryParseAngle(answer, startPoint), out angle);

	bool IInputManager.TryGetAngle(string prompt, bool isCadContext, out double angle)
		=> TryAsk(prompt, answer => TryParseAngle(answer, null), out angle);

	/// <summary>
	/// Keyword for one of the space-separated words (any case), FreeInput for other text when
	/// arbitrary input is allowed (else the prompt again), None for an empty line (the prompt again
	/// with NoEmptyInput), Cancel for a null line or Ctrl+C.
	/// </summary>
	KeyWordStatus IInputManager.TryGetKeyWord(string prompt, string keyWords, TextInputOptions flags, bool isCadContext, out string keyWord)
	{
		var words = (keyWords ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries);
		keyWord = "";
		while (true)
		{
			host.Output.WriteLine(prompt);
			var answer = host.ReadLine()?.Trim();
			if (answer is null or Cancel)
				return KeyWordStatus.Cancel;
			if (answer.Length == 0)
			{
				if (flags.HasFlag(TextInputOptions.NoEmptyInput))
					continue;
				return KeyWordStatus.None;
			}
			var match = words.FirstOrDefault(w => string.Equals(w, answer, StringComparison.OrdinalIgnoreCase));
			if (match != null)
			{
				keyWord = match;
				return KeyWordStatus.Keyword;
			}
			if (flags.HasFlag(TextInputOptions.AllowArbitraryInput))
			{
				keyWord = answer;
				return KeyWordStatus.FreeInput;
			}
			host.Output.WriteLine("Invalid option keyword.");
		}
	}

	bool IInputManager.TryGetText(out string text)
	{
		var answer = host.ReadLine();
		text = answer is null or Cancel ? "" : answer;
		return answer is not (null or Cancel);
	}

	bool IInputManager.TryGetDistance(CadPoint3D startPoint, string prompt, bool isCadContext, out double distance)
		=> TryAsk(prompt, answer => TryParseReal(answer, out var value) ? value
			: TryParsePoint(answer, startPoint, out var point) ? Distance(startPoint, point) : null, out distance);

	bool IInputManager.TryGetInt(string prompt, bool isCadContext, out int result)
		=> TryAsk(prompt, answer => int.TryParse(answer, NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : null, out result);

	bool IInputManager.TryGetReal(string prompt, bool isCadContext, out double result)
		=> TryAsk(prompt, answer => TryParseReal(answer, out var value) ? value : null, out result);

	void IInputManager.Print(string @string) => host.Output.WriteLine(@string);

	/// <summary>
	/// A jig whose entity the active database's primitives factory makes, dragged by the command
	/// line. The stand-in has no native jig to delete.
	/// </summary>
	IJig<T> IJigFactory.Create<T>() where T : class
	{
		var jig = new Jig<T>(_ => { }, StubJigPrimitivesFactory.Of(host.Documents.Active.Database.Factory));
		jig.JigController = new StubJigController(host, jig.Entity);
		return jig;
	}

	private bool TryGetPoint(CadDocumentCookie document, CadPoint3D? startPoint, string prompt, out CadPoint3D point, out MonitorData monitorData)
	{
		// Each typed point goes through the document's point filter and monitors; a filter's retry asks again.
		var stubDocument = (StubDocument)document.Document;
		var result = TryAsk(prompt, answer => TryParsePoint(answer, startPoint, out var value)
			? stubDocument.Reactors.ProcessInputPoint(startPoint ?? value, value, new StubSelection(host, stubDocument.Database).At(value)) : null, out point);
		monitorData = result ? MakeMonitorData(host, document, point, startPoint != null) : new MonitorData();
		return result;
	}

	/// <summary>The data of a typed point: not from a digitizer, the osnap point if one snapped it, the entities under it.</summary>
	internal static MonitorData MakeMonitorData(StubCadHost host, CadDocumentCookie document, CadPoint3D point, bool hasStartPoint)
	{
		var stubDocument = (StubDocument)document.Document;
		var history = PointHistory.NotDigitizer | (hasStartPoint ? PointHistory.LastPoint : PointHistory.None)
			| (stubDocument.Reactors.Snapped != null ? PointHistory.Osnapped : PointHistory.None);
		return new MonitorData(history, stubDocument.Reactors.Snapped ?? point, new StubSelection(host, stubDocument.Database).At(point));
	}

	/// <summary>
	/// Asks until the answer parses: true with the value, or false when the answer is empty or
	/// cancels.
	/// </summary>
	private bool TryAsk<T>(string prompt, Func<string, T?> parse, out T value) where T : struct
	{
		while (true)
		{
			host.Output.WriteLine(prompt);
			var answer = host.ReadLine()?.Trim();
			if (answer is null or Cancel or "")
			{
				value = default;
				return false;
			}
			if (parse(answer) is { } parsed)
			{
				value = parsed;
				return true;
			}
			host.Output.WriteLine("Invalid input.");
		}
	}

	internal static bool TryParseReal(string text, out double value)
		=> double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

	/// <summary>"x,y,z" or "x,y"; "@dx,dy,dz" is relative to the start point when there is one.</summary>
	internal static bool TryParsePoint(string text, CadPoint3D? startPoint, out CadPoint3D point)
	{
		point = default;
		var relative = text.StartsWith('@');
		if (relative && startPoint == null)
			return false;
		var parts = text.TrimStart('@').Split(',');
		var coordinates = new double[3];
		if (parts.Length is < 2 or > 3)
			return false;
		for (var i = 0; i < parts.Length; i++)
		{
			if (!TryParseReal(parts[i].Trim(), out coordinates[i]))
				return false;
		}
		var origin = relative ? startPoint.Value : default;
		point = new CadPoint3D(origin.X + coordinates[0], origin.Y + coordinates[1], origin.Z + coordinates[2]);
		return true;
	}

	/// <summary>A typed angle in degrees, or a point whose direction from the start point in the XY plane gives the angle.</summary>
	internal static double? TryParseAngle(string text, CadPoint3D? startPoint)
	{
		if (TryParseReal(text, out var degrees))
			return Normalize(degrees * Math.PI / 180);
		if (startPoint is { } start && TryParsePoint(text, start, out var point) && point != start)
			return Normalize(Math.Atan2(point.Y - start.Y, point.X - start.X));
		return null;
	}

	internal static double Distance(CadPoint3D a, CadPoint3D b)
	{
		var (dx, dy, dz) = (b.X - a.X, b.Y - a.Y, b.Z - a.Z);
		return Math.Sqrt(dx * dx + dy * dy + dz * dz);
	}

	private static double Normalize(double angle)
	{
		angle %= 2 * Math.PI;
		return angle < 0 ? angle + 2 * Math.PI : angle;
	}
}
