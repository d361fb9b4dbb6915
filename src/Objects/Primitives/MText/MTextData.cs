using JetBrains.Annotations;
using Nanosoft.Common.CodeConventions.Attributes;
using ThrowIf = Guard.ThrowIf;

namespace Galmeria.CadInterop.Objects.Primitives.MText;

/// <summary>
/// Данные о многострочном тексте.
/// </summary>
[PublicAPI]
public sealed class MTextData
{
    public MTextData([NotNull] string text, ObjectId textStyleId)
    {
        ThrowIf.Argument.IsNull(text);
        // A null text style id fails the precondition, so every instance refers to a style.
        ThrowIf.Precondition.Failed(!textStyleId.IsNull);

        Text = text;
        TextStyleId = textStyleId;
    }

    /// <summary>
    /// Предварительный текст.
    /// </summary>
    [NotNull]
    public string Text { get; }

    /// <summary>
    /// Id текстового стиля 
    /// </summary>
    public ObjectId TextStyleId { get; }

    /// <summary>
    /// Высота текста.
    /// </summary>
    public double TextHeight { get; set; } = 10;

    /// <summary>
    /// Ширина. 
    /// </summary>
    public double? Width { get; set; }

    /// <summary>
    /// Высота поля.
    /// </summary>
    public double? Height { get; set; }

    /// <summary>
    /// Расположение.
    /// </summary>
    public CadPoint3D Location { get; set; } = CadPoint3D.Zero;

    /// <summary>
    /// Определяет местоположение вектора нормали создаваемого мультитекста.
    /// </summary>
    public CadVector3D Normal { get; set; } = CadVector3D.ZAxis;

    /// <summary>
    /// Определяет местоположение и направление мультитекста.
    /// </summary>
    public CadVector3D Direction { get; set; } = CadVector3D.XAxis;

    /// <summary>
    /// Точка прикрепления текущего мультитекста.
    /// </summary>
    public AttachmentPoint AttachmentPoint { get; set; } = Primitives.MText.AttachmentPoint.BottomLeft;

    /// <summary>
    /// Задает масштабный множитель текстового фона.
    /// </summary>
    public double? BackgroundScaleFactor { get; set; }

    /// <summary>
    /// Устанавливает цвет и уровень затухания текстового фона.
    /// </summary>
    public bool BackgroundFill { get; set; }
}
