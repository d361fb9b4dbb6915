using Galmeria.CadInterop.Services.Pools;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.CadInteropPools;

/// <summary>
/// The library's shared pool of dictionaries; a returned dictionary is cleared.
/// </summary>
internal sealed class CadInteropDictionaryPool<TKey, TValue>
{
    [NotNull]
    public static CadInteropDictionaryPool<TKey, TValue> Instance { get; } = new();

    [NotNull]
    public Dictionary<TKey, TValue> Get() => DictionaryPool<TKey, TValue>.Get();

    public void Return([NotNull] Dictionary<TKey, TValue> dictionary) => DictionaryPool<TKey, TValue>.Return(dictionary);
}
