// Stand-in CAD host: the few commands of the host that do work of their own. Not a CAD system.
using System.Globalization;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Services;

namespace Galmeria.Cad.Stub;

/// <summary>
/// The bodies of the host's own commands: ID asks for a point and shows its coordinates, VPORTS n
/// splits the window into n views. Any other command word has no body of the host's.
/// </summary>
internal static class StubHostCommands
{
	internal static void Run(StubCadHost host, StubDocument document, string command, string argument)
	{
		if (document == null)
			return;
		switch (command)
		{
			case "ID":
				using (var cookie = new CadDocumentCookie(document, true))
				{
					IInputManager input = new StubInput(host);
					if (input.TryGetPoint(cookie, "Specify point:", true, out var point, out _))
						host.Output.WriteLine(FormattableString.Invariant($"X = {point.X} Y = {point.Y} Z = {point.Z}"));
				}
				break;
			case "VPORTS":
				if (int.TryParse(argument, NumberStyles.Integer, CultureInfo.InvariantCulture, out var count) && count > 0)
					document.Reactors.SetViewCount(count);
				else
					host.Output.WriteLine("VPORTS: give the number of views.");
				break;
		}
	}
}
