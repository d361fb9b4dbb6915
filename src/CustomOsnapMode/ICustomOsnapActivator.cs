/*
 * Declares an internal contract that switches a custom object snap mode on or off by its string
 * name.
 */
#region Usings

using JetBrains.Annotations;

using Guard;

#endregion

namespace Galmeria.CadInterop.CustomOsnapMode;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface ICustomOsnapActivator
{
    void ActivateOsnapMode([NotNull] string mode);

    void DeactivateOsnapMode([NotNull] string mode);
}
