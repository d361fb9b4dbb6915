using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Работа с полупрозрачностью.
/// </summary>
[PublicAPI]
public struct Transparency
{
    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="alpha">Уровень. Чем большее значение, тем более непрозрачным выглядит объект.</param>
    public Transparency(byte alpha)
    {
        Alpha = alpha;
        TransparencyMode = TransparencyMode.ByAlpha;
    }

    /// <summary>
    ///     Определить сущность по слою
    /// </summary>
    [MustUseReturnValue]
    public static Transparency ByLayer()
    {
        return new Transparency(0, TransparencyMode.ByLayer);
    }

    /// <summary>
    ///     Определить сущность по блоку
    /// </summary>
    [MustUseReturnValue]
    public static Transparency ByBlock()
    {
        return new Transparency(0, TransparencyMode.ByBlock);
    }

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="alpha">Уровень прозрачности.</param>
    /// <param name="transparencyMode">Тип прозрачности.</param>
    [UsedImplicitly]
    internal Transparency(byte alpha, TransparencyMode transparencyMode)
    {
        Alpha = alpha;
        TransparencyMode = transparencyMode;
    }

    /// <summary>
    /// Уровень. Чем большее значение, тем более непрозрачным выглядит объект.
    /// </summary>
    public byte Alpha { get; }

    /// <summary>
    /// Метод.
    /// </summary>
    public TransparencyMode TransparencyMode { get; }
}
