using Galmeria.Cad.Stub;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Galmeria.CadInterop.Tests;

public delegate void InitHook(InitParameters parameters);

public delegate void UninitHook(UninitParameters parameters);

/// <summary>
/// The one add-in of the test assembly: the gate finds it by its Init and Uninit methods, and each
/// test sets what they do.
/// </summary>
public sealed class TestAddIn
{
	public static InitHook OnInit;
	public static UninitHook OnUninit;

	public void Init(InitParameters parameters) => OnInit?.Invoke(parameters);

	public void Uninit(UninitParameters parameters) => OnUninit?.Invoke(parameters);

	/// <summary>
	/// Starts the stand-in host with this add-in, its command line reading the given lines.
	/// </summary>
	internal static StubCadHost Start(InitHook onInit, params string[] lines)
	{
		OnInit = onInit;
		OnUninit = null;
		var host = new StubCadHost(new StringReader(string.Join('\n', lines)), new StringWriter());
		host.Start([typeof(TestAddIn).Assembly]);
		return host;
	}
}
