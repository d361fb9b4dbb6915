/*
 * Checks that CadEnvironmentDisposed without a matching CadEnvironmentCreated throws, and that one
 * created-disposed pair ends with IsCadContext false.
 */
using Galmeria.CadInterop;
using Xunit;

namespace Galmeria.CadInterop.Tests;

public class CadContextMonitorTests
{
	[Fact]
	public void Dispose_without_create_is_refused_and_balanced_pairs_leave_the_context()
	{
		var monitor = new CadContextMonitor();
		Assert.Throws<InvalidOperationException>(monitor.CadEnvironmentDisposed);

		monitor.CadEnvironmentCreated();
		Assert.True(monitor.IsCadContext);
		monitor.CadEnvironmentDisposed();
		Assert.False(monitor.IsCadContext);
	}
}
