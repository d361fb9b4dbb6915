using JetBrains.Annotations;

namespace Galmeria.CadInterop.CustomOsnapMode;

/// <summary>
///     Аннотация "снимка" лдля активатора.
/// </summary>
[PublicAPI]
public readonly ref struct CustomOsnapActivator
{
    [NotNull]
    private readonly ICustomOsnapActivator _customOsnapActivator;

    /// <summary>
    /// A ref struct cannot be stored on the heap, so the activator is only usable during the scope
    /// that created it.
    /// </summary>
    internal CustomOsnapActivator([NotNull] ICustomOsnapActivator customOsnapActivator)
    {
        Guard.ThrowIf.Argument.IsNull(customOsnapActivator);
        _customOsnapActivator = customOsnapActivator;
    }

    /// <summary>
    ///     Активировать режим.
    /// </summary>
    /// <param name="mode">
    ///     Тип активации.
    /// </param>
    public void ActivateOsnapMode([NotNull] string mode)
    {
        // Only null is rejected; an empty mode string is passed on to the activator unchanged.
        Guard.ThrowIf.Argument.IsNull(mode);
        _customOsnapActivator.ActivateOsnapMode(mode);
    }

    /// <summary>
    ///     Деактивировать режим.
    /// </summary>
    /// <param name="mode">
    ///     Тип деактивации.
    /// </param>
    public void DeactivateOsnapMode([NotNull] string mode)
    {
        Guard.ThrowIf.Argument.IsNull(mode);
        _customOsnapActivator.DeactivateOsnapMode(mode);
    }
    
    /// <summary>
    /// Nothing is owned here; the method is kept to match the other views.
    /// </summary>
    internal void Dispose()
    {
    }
}
