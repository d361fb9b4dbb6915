using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.CustomObjects;

/// <summary>
/// What the host hands to the constructor of an add-in's custom object; pass it on to the base
/// class unchanged.
/// </summary>
[PublicAPI]
public interface ICadContext;

internal static class CadContextExtensions
{
    /// <summary>
    /// Returns the context as the type the base class expects, or throws when it is another one.
    /// </summary>
    [NotNull]
    internal static T ThrowIfMismatchContext<T>([NotNull] this ICadContext context) where T : class, ICadContext
        => context as T ?? throw new ArgumentException(
            $"Context of type {context.GetType().FullName} is not {typeof(T).FullName}.", nameof(context));
}
