/*
 * Counts live CadEnvironment instances, so IsCadContext is true from the first creation until a
 * matching number of disposals have followed.
 */
using JetBrains.Annotations;
using Guard;

namespace Galmeria.CadInterop;

[UsedImplicitly]
internal sealed class CadContextMonitor
{
	private int _aliveCadEnvironmentsCount;

	public bool IsCadContext => _aliveCadEnvironmentsCount > 0;

	public void CadEnvironmentCreated()
	{
		++_aliveCadEnvironmentsCount;
	}

	public void CadEnvironmentDisposed()
	{
		// With two creations and one disposal the count is 1 and IsCadContext stays true; the
		// guard checks that the count is positive first.
		ThrowIf.Field.NegativeOrZero(_aliveCadEnvironmentsCount);
		--_aliveCadEnvironmentsCount;
	}
}
