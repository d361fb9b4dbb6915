using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Implicit values from zero, so inserting a member shifts the values of the ones after it.
/// </summary>
[PublicAPI]
public enum DataLinkOption
{
    OptionNone,

    /// <summary>
    /// Хранит X-Data в дубликате DataLink и создает новый UID.
    /// </summary>
    OptionAnonymous,

    /// <summary>
    /// Кэш в дубликат DataLink.
    /// </summary>
    OptionPersistCache,

    /// <summary>
    /// Запрещает обновление, но не изменяет функциональности связи данных.
    /// </summary>
    OptionDisableInLongTransaction,
    /// <summary>
    /// HasCustomData is 4 and follows the documented options.
    /// </summary>
    HasCustomData
}
