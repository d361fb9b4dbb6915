using JetBrains.Annotations;

namespace Galmeria.CadInterop.Commands;

/// <summary>
/// Stack-only wrapper over the host's command manager.
/// </summary>
[PublicAPI]
public readonly ref struct CadCommandManager
{
	[NotNull]
	private readonly ICadCommandManager _cadCommandManager;

	internal CadCommandManager([NotNull] ICadCommandManager cadCommandManager)
	{
		Guard.ThrowIf.Argument.IsNull(cadCommandManager);

		_cadCommandManager = cadCommandManager;
	}

	internal void Dispose()
	{
	}
}
