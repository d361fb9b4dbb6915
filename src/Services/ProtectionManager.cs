/*
 * Stack-only wrapper that checks the three license inputs for null, passes them to
 * IProtectionManager.InitializeLicense and returns its result unchanged.
 */
using JetBrains.Annotations;

using Guard;

namespace Galmeria.CadInterop.Services;

[PublicAPI]
public readonly ref struct ProtectionManager
{
	internal ProtectionManager([NotNull] IProtectionManager protectionManager)
	{
		Guard.ThrowIf.Argument.IsNull(protectionManager);

		_protectionManager = protectionManager;
	}

	public bool InitializeLicense([NotNull] ApplicationInformation applicationInformation, [NotNull] LicenseFeature productFeatures, [NotNull] LicenseFeature bimFeature)
	{
		Guard.ThrowIf.Argument.IsNull(applicationInformation);
		Guard.ThrowIf.Argument.IsNull(productFeatures);
		Guard.ThrowIf.Argument.IsNull(bimFeature);

		return _protectionManager.InitializeLicense(applicationInformation, productFeatures, bimFeature);
	}

	[NotNull]
	private readonly IProtectionManager _protectionManager;

	/// <summary>
	/// Owns nothing to release; callers can still dispose it the same way as the other service
	/// structs.
	/// </summary>
	internal void Dispose()
	{
	}
}
