using JetBrains.Annotations;
using Nanosoft.Common.CodeConventions.Attributes;
using ThrowIf = Guard.ThrowIf;

namespace Galmeria.CadInterop.Objects.Primitives.MText;

/// <summary>
/// Фрагмент многострочного текста в базе данных.
/// </summary>
[PublicAPI]
public sealed class DbMTextFragment
{
    /// <summary>
    /// Arrays and the four strings must be non-null; empty values are accepted.
    /// </summary>
    public DbMTextFragment(
        Color color,
        CadPoint2D extents,
        CadPoint3D location,
        [NotNull] CadPoint3D[] overPoints,
        [NotNull] CadPoint3D[] underPoints,
        [NotNull] CadPoint3D[] strikePoints,
        CadVector3D direction,
        CadVector3D normal,
        [NotNull] string bigfont,
        [NotNull] string font,
        [NotNull] string fontname,
        [NotNull] string text,
        bool bold,
        bool italic,
        double capsHeight,
        double obliqueAngle,
        double trackingFactor,
        double widthFactor,
        uint overlined,
        uint stackBottom,
        uint stackTop,
        uint underlined,
        uint strikethrough)
    {
        ThrowIf.Argument.IsNull(overPoints);
        ThrowIf.Argument.IsNull(underPoints);
        ThrowIf.Argument.IsNull(strikePoints);
        ThrowIf.Argument.IsNull(bigfont);
        ThrowIf.Argument.IsNull(font);
        ThrowIf.Argument.IsNull(fontname);
        ThrowIf.Argument.IsNull(text);

        Color = color;
        Extents = extents;
        Location = location;
        // The arrays are stored as given, so a caller who keeps a reference can still change the
        // points.
        OverPoints = overPoints;
        UnderPoints = underPoints;
        StrikePoints = strikePoints;
        Direction = direction;
        Normal = normal;
        Bigfont = bigfont;
        Font = font;
        Fontname = fontname;
        Text = text;
        Bold = bold;
        Italic = italic;
        CapsHeight = capsHeight;
        ObliqueAngle = obliqueAngle;
        TrackingFactor = trackingFactor;
        WidthFactor = widthFactor;
        // Decoration and stack flags are kept as raw unsigned numbers rather than booleans.
        Overlined = overlined;
        StackBottom = stackBottom;
        StackTop = stackTop;
        Underlined = underlined;
        Strikethrough = strikethrough;
    }

    /// <summary>
    /// Цвет.
    /// </summary>
    public Color Color { get; }

    /// <summary>
    /// Крайние точки.
    /// </summary>
    public CadPoint2D Extents { get; }

    /// <summary>
    /// Расположение.
    /// </summary>
    public CadPoint3D Location { get; }

    /// <summary>
    /// Точки надчеркивания.
    /// </summary>
    [NotNull]
    public CadPoint3D[] OverPoints { get; }

    /// <summary>
    /// Точки подчеркивания.
    /// </summary>
    [NotNull]
    public CadPoint3D[] UnderPoints { get; }

    /// <summary>
    /// Точки зачеркивания.
    /// </summary>
    [NotNull]
    public CadPoint3D[] StrikePoints { get; }

    /// <summary>
    /// Направление.
    /// </summary>
    public CadVector3D Direction { get; }

    /// <summary>
    /// Нормаль.
    /// </summary>
    public CadVector3D Normal { get; }

    /// <summary>
    /// Крупный шрифт.
    /// </summary>
    [NotNull]
    public string Bigfont { get; }

    /// <summary>
    /// Шрифт.
    /// </summary>
    [NotNull]

    public string Font { get; }

    /// <summary>
    /// Имя шрифта.
    /// </summary>
    [NotNull]
    public string Fontname { get; }

    /// <summary>
    /// Текст.
    /// </summary>
    [NotNull]
    public string Text { get; }

    /// <summary>
    /// Жирный текст.
    /// </summary>
    public bool Bold { get; }

    /// <summary>
    /// Курсивный текст.
    /// </summary>
    public bool Italic { get; }

    /// <summary>
    /// Размер шрифта текста.
    /// </summary>
    public double CapsHeight { get; }

    /// <summary>
    /// Угол наклона текста.
    /// </summary>
    public double ObliqueAngle { get; }

    /// <summary>
    /// Коэффициента величины интервала между буквами.
    /// </summary>
    public double TrackingFactor { get; }

    /// <summary>
    /// Коэффициент ширины текста.
    /// </summary>
    public double WidthFactor { get; }

    /// <summary>
    /// Надчеркнутый текст.
    /// </summary>
    public uint Overlined { get; }

    /// <summary>
    /// Нижняя часть дроби.
    /// </summary>
    public uint StackBottom { get; }

    /// <summary>
    /// Верхняя часть дроби.
    /// </summary>
    public uint StackTop { get; }

    /// <summary>
    /// Подчеркнутый текст.
    /// </summary>
    public uint Underlined { get; }

    /// <summary>
    /// Зачеркнутый текст.
    /// </summary>
    public uint Strikethrough { get; }
}
