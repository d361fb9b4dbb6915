/*
 * Internal contract for interactive user input: points, angles, keywords, free text, distances,
 * integers and reals, plus printing a message. Each query reports success or a status and delivers
 * the value through an out parameter. Most queries also take a prompt and an isCadContext flag.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Reactors.InputContextReactors;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Services;

internal interface IInputManagerInternal
{
    /// <summary>
    /// This overload takes a start point; both point overloads also return MonitorData beside the
    /// point.
    /// </summary>
    [MustUseReturnValue]
    bool TryGetPoint(
        [NotNull]
        CadDocumentCookie document,
        CadPoint3D startPoint,
        [NotNull]
        string prompt,
        bool isCadContext,
        out CadPoint3D point,
        out MonitorData monitorData);
    [MustUseReturnValue]
    bool TryGetPoint(
        [NotNull]
        CadDocumentCookie document,
        [NotNull]
        string prompt,
        bool isCadContext,
        out CadPoint3D point,
        out MonitorData monitorData);

    [MustUseReturnValue]
    bool TryGetAngle(
        CadPoint3D startPoint,
        [NotNull]
        string prompt,
        bool isCadContext,
        out double angle);

    [MustUseReturnValue]
    bool TryGetAngle(
        [NotNull]
        string prompt,
        bool isCadContext,
        out double angle);

    /// <summary>
    /// Reports a KeyWordStatus rather than a bool. The out keyword is annotated non-null regardless
    /// of that status.
    /// </summary>
    [MustUseReturnValue]
    KeyWordStatus TryGetKeyWord(
        [NotNull]
        string prompt,
        [NotNull]
        string keyWords,
        TextInputOptions flags,
        bool isCadContext,
        [NotNull]
        out string keyWord);

    /// <summary>
    /// Takes neither a prompt nor a context flag, unlike the other queries.
    /// </summary>
    [MustUseReturnValue]
    bool TryGetText(
        [NotNull]
        out string text);

    /// <summary>
    /// Measures the distance from a start point and takes no isCadContext flag.
    /// </summary>
    [MustUseReturnValue]
    bool TryGetDistance(
        CadPoint3D startPoint,
        [NotNull]
        string prompt,
        out double distance);

    [MustUseReturnValue]
    bool TryGetInt(
        [NotNull]
        string prompt,
        bool isCadContext,
        out int result);

    [MustUseReturnValue]
    bool TryGetReal(
        [NotNull]
        string prompt,
        bool isCadContext,
        out double result);

    void Print([NotNull] string @string);
}
