using System.Collections.Generic;
using JetBrains.Annotations;
using ThrowIf = Guard.ThrowIf;

namespace Galmeria.CadInterop.Objects.Primitives.MText;

/// <summary>
/// Обертка для <see cref="IMTextCreator"/>.
/// </summary>
[UsedImplicitly]
internal sealed class MTextCreator : IMTextCreator
{
    /// <summary>
    /// Интерфейс для работы с сущностью многострочного текста в кад платформе.
    /// </summary>
    [NotNull]
    private readonly IMTextCreator _mTextCreator;

    /// <summary>
    /// Информация о многострочном тексте полученном при создании.
    /// </summary>
    [NotNull, ItemNotNull]
    private readonly List<MTextCookie> _cookies = new List<MTextCookie>();

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="mTextCreator">Интерфейс для работы с сущностью многострочного текста в кад платформе.</param>
    internal MTextCreator([NotNull] IMTextCreator mTextCreator)
    {
        ThrowIf.Argument.IsNull(mTextCreator);
        _mTextCreator = mTextCreator;
    }

    /// <summary>
    /// Интерфейс для работы с сущностью многострочного текста в кад платформе.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    internal IReadOnlyList<MTextCookie> Cookies => _cookies;

    /// <inheritdoc />
    public MTextCookie? TryCreate(MTextData textData)
    {
        ThrowIf.Argument.IsNull(textData);

        // A null result means creation failed; it is returned as is and not recorded.
        var cookie = _mTextCreator.TryCreate(textData);

        if (cookie != null)
        {
            _cookies.Add(cookie);
        }

        return cookie;
    }
}
