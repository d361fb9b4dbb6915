/*
 * Internal interactive-input contract that prompts for points, angles, keywords, text, distances,
 * integers and reals, and prints strings. Every Try method is MustUseReturnValue and returns its
 * value through out parameters. All of them except TryGetText also take an isCadContext flag.
 */
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;

#nullable enable
namespace Galmeria.CadInterop.Services
{
  [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
  internal interface IInputManager
  {
    /// <summary>
    /// Both point overloads also return MonitorData; this one adds a start point, and the next
    /// omits it.
    /// </summary>
    [MustUseReturnValue]
    bool TryGetPoint(
      [NotNull] CadDocumentCookie document,
      CadPoint3D startPoint,
      [NotNull] string prompt,
      bool isCadContext,
      out CadPoint3D point,
      out MonitorData monitorData);

    [MustUseReturnValue]
    bool TryGetPoint(
      [NotNull] CadDocumentCookie document,
      [NotNull] string prompt,
      bool isCadContext,
      out CadPoint3D point,
      out MonitorData monitorData);

    [MustUseReturnValue]
    bool TryGetAngle(
      CadPoint3D startPoint,
      [NotNull] string prompt,
      bool isCadContext,
      out double angle);

    [MustUseReturnValue]
    bool TryGetAngle([NotNull] string prompt, bool isCadContext, out double angle);

    /// <summary>
    /// Unlike the other Try methods, this returns a five-valued KeyWordStatus instead of a bool,
    /// and its keyWord out value is annotated non-null.
    /// </summary>
    [MustUseReturnValue]
    KeyWordStatus TryGetKeyWord(
      [NotNull] string prompt,
      [NotNull] string keyWords,
      TextInputOptions flags,
      bool isCadContext,
      [NotNull] out string keyWord);

    /// <summary>
    /// TryGetText takes no prompt and no context flag, only the out text.
    /// </summary>
    [MustUseReturnValue]
    bool TryGetText([NotNull] out string text);

    [MustUseReturnValue]
    bool TryGetDistance(CadPoint3D startPoint, [NotNull] string prompt, bool isCadContext, out double distance);

    [MustUseReturnValue]
    bool TryGetInt([NotNull] string prompt, bool isCadContext, out int result);

    [MustUseReturnValue]
    bool TryGetReal([NotNull] string prompt, bool isCadContext, out double result);

    void Print([NotNull] string @string);
  }
}
