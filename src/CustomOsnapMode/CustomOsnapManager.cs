using JetBrains.Annotations;

namespace Galmeria.CadInterop.CustomOsnapMode;

/// <summary>
///     Аннотация "снимка" для провайдера пользовательских режимов.
/// </summary>
[PublicAPI]
public readonly ref struct CustomOsnapManager
{
    [NotNull]
    private readonly ICustomOsnapManager _customOsnapManager;

    /// <summary>
    /// Only the interop layer creates this view; user code gets it already built.
    /// </summary>
    internal CustomOsnapManager([NotNull] ICustomOsnapManager customOsnapManager)
    {
        Guard.ThrowIf.Argument.IsNull(customOsnapManager);
        _customOsnapManager = customOsnapManager;
    }

    /// <summary>
    ///     Добавление пользовательского режима.
    /// </summary>
    /// <param name="descriptor">
    ///     Дескриптор типа объекта, перехватываемого режимом.
    /// </param>
    /// <param name="customOsnapMode">
    ///     Пользовательский режим.
    /// </param>
    public void AddCustomOsnapMode([NotNull] CadObjectDescriptor descriptor, [NotNull] ICustomOsnapMode customOsnapMode)
    {
        Guard.ThrowIf.Argument.IsNull(customOsnapMode);
        Guard.ThrowIf.Argument.IsNull(descriptor);
        // Registration is passed straight to the manager; later removal uses the same mode
        // instance, not the descriptor.
        _customOsnapManager.AddCustomOsnapMode(descriptor, customOsnapMode);
    }

    /// <summary>
    ///     Удаление пользовательского режима.
    /// </summary>
    /// <param name="customOsnapMode">Пользовательский режим.</param>
    public void RemoveCustomOsnapMode([NotNull] ICustomOsnapMode customOsnapMode)
    {
        Guard.ThrowIf.Argument.IsNull(customOsnapMode);
        _customOsnapManager.RemoveCustomOsnapMode(customOsnapMode);
    }

    /// <summary>
    /// Nothing is owned here; the method is kept to match the other views.
    /// </summary>
    internal void Dispose()
    {
    }
}
