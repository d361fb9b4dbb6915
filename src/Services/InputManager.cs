using Galmeria.CadInterop.Objects.Primitives;

namespace Galmeria.CadInterop.Services;

/// <summary>
/// Every prompt call forwards the context flag so the underlying manager can tell calls inside the
/// CAD context from outside.
/// </summary>
[PublicAPI]
public readonly ref struct InputManager {
  [NotNull]
  private readonly IInputManager _inputManager;

  private readonly bool _isCadContext;

  /// <exclude />
  internal InputManager([NotNull] IInputManager inputManager, bool isCadContext) {
    Guard.ThrowIf.Argument.IsNull(inputManager);
    _inputManager = inputManager;
    _isCadContext = isCadContext;
  }

  /// <summary>
  /// Gets a point from the keyboard or explicit input device.
  /// </summary>
  /// <param name="document">document</param>
  /// <param name="startPoint">startingPoint</param>
  /// <param name="prompt"></param>
  /// <param name="point"/>
  /// <param name="monitorData"/>
  /// <returns/>
  /// <remarks>GetPoint is a blocking call.</remarks>
  [MustUseReturnValue]
  public bool TryGetPoint([NotNull] CadDocumentCookie document, CadPoint3D startPoint, [NotNull] string prompt, out CadPoint3D point, out MonitorData monitorData) {
    Guard.ThrowIf.Argument.IsNull(prompt);
    Guard.ThrowIf.Argument.IsNull(document);
    // Only the prompt and document are checked; the start point is a value and needs no check.
    return _inputManager.TryGetPoint(document, startPoint, prompt, _isCadContext, out point, out monitorData);
  }

  /// <summary>
  /// Gets a point from the keyboard or explicit input device.
  /// </summary>
  /// <param name="document">document</param>
  /// <param name="prompt"></param>
  /// <param name="point"/>
  /// <param name="monitorData"/>
  /// <returns/>
  /// <remarks>GetPoint is a blocking call.</remarks>
  [MustUseReturnValue]
  public bool TryGetPoint([NotNull] CadDocumentCookie document, [NotNull] string prompt, out CadPoint3D point, out MonitorData monitorData) {
    Guard.ThrowIf.Argument.IsNull(prompt);
    Guard.ThrowIf.Argument.IsNull(document);
    return _inputManager.TryGetPoint(document, prompt, _isCadContext, out point, out monitorData);
  }

  /// <summary>
  /// Gets an angle from the keyboard or explicit input device.
  /// </summary>
  /// <param name="startPoint"/>
  /// <param name="prompt"></param>
  /// <param name="angle"/>
  /// <returns/>
  /// <remarks>GetAngle is a blocking call.</remarks>
  [MustUseReturnValue]
  public bool TryGetAngle(CadPoint3D startPoint, [NotNull] string prompt, out double angle) {
    Guard.ThrowIf.Argument.IsNull(prompt);
    return _inputManager.TryGetAngle(startPoint, prompt, _isCadContext, out angle);
  }

  /// <summary>
  /// Gets an angle from the keyboard or explicit input device.
  /// </summary>
  /// <param name="prompt"></param>
  /// <param name="angle"/>
  /// <returns/>
  /// <remarks>GetAngle is a blocking call.</remarks>
  [MustUseReturnValue]
  public bool TryGetAngle([NotNull] string prompt, out double angle) {
    Guard.ThrowIf.Argument.IsNull(prompt);
    return _inputManager.TryGetAngle(prompt, _isCadContext, out angle);
  }

  /// <summary>
  /// Gets an keyword from the keyboard or explicit input device.
  /// </summary>
  /// <param name="prompt"></param>
  /// <param name="keyWords"/>
  /// <param name="flags"/>
  /// <param name="keyWord"/>
  /// <returns/>
  /// <remarks>GetKeyword is a blocking call.</remarks>
  [MustUseReturnValue]
  public KeyWordStatus TryGetKeyWord([NotNull] string prompt, [NotNull] string keyWords, TextInputOptions flags, out string keyWord) {
    // keyWords is not checked here despite its NotNull mark; a null list is passed on as is.
    Guard.ThrowIf.Argument.IsNull(prompt);
    return _inputManager.TryGetKeyWord(prompt, keyWords, flags, _isCadContext, out keyWord);
  }

  /// <summary>
  /// Gets text from the keyboard or explicit input device.
  /// </summary>
  /// <param name="text"/>
  /// <returns/>
  [MustUseReturnValue]
  public bool TryGetText(out string text) => _inputManager.TryGetText(out text);

  /// <summary>
  /// Gets a distance from the keyboard or explicit input device.
  /// </summary>
  /// <param name="startPoint"/>
  /// <param name="prompt"></param>
  /// <param name="distance"/>
  /// <returns/>
  /// <remarks>GetDistance is a blocking call.</remarks>
  [MustUseReturnValue]
  public bool TryGetDistance(CadPoint3D startPoint, [NotNull] string prompt, out double distance) {
    Guard.ThrowIf.Argument.IsNull(prompt);
    return _inputManager.TryGetDistance(startPoint, prompt, _isCadContext, out distance);
  }

  [MustUseReturnValue]
  public bool TryGetInt([NotNull] string prompt, out int result) {
    Guard.ThrowIf.Argument.IsNull(prompt);
    return _inputManager.TryGetInt(prompt, _isCadContext, out result);
  }

  [MustUseReturnValue]
  public bool TryGetReal([NotNull] string prompt, out double result) {
    Guard.ThrowIf.Argument.IsNull(prompt);
    return _inputManager.TryGetReal(prompt, _isCadContext, out result);
  }

  public void Print([NotNull] string @string) {
    Guard.ThrowIf.Argument.IsNull(@string);
    _inputManager.Print(@string);
  }

  /// <exclude />
  internal void Dispose() {

  }
}
