// The host's part: start the stand-in CAD host and the gate with the add-in assemblies named on the
// command line, then read command lines from standard input until QUIT or end of input.
using System.Reflection;
using Galmeria.Cad.Stub;

using var host = new StubCadHost(Console.In, Console.Out);
host.Start(args.Select(path => Assembly.LoadFrom(Path.GetFullPath(path))));
host.Run();
