using Galmeria.CadInterop.Services.Pools;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.CadInteropPools;

/// <summary>
/// The library's shared pool of lists; a returned list is cleared.
/// </summary>
internal sealed class CadInteropListPool<T>
{
    [NotNull]
    public static CadInteropListPool<T> Instance { get; } = new();

    [NotNull]
    public List<T> Get() => ListPool<T>.Get();

    public void Return([NotNull] List<T> list) => ListPool<T>.Return(list);
}
