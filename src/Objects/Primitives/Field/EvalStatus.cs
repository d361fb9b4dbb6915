namespace Galmeria.CadInterop.Objects.Primitives.Field;

/// <summary>
///     An evaluation status flag has to be one of the status enumerators listed below.
///     It cannot be a combination of more than one of these status flag enumerators
///     with another status flag.
/// </summary>
[PublicAPI, Flags]
public enum EvalStatus
{
    /// <summary>
    ///     When you create a field, the status should set to NotYetEvaluated.
    ///     You can use this flag to check if a field has been evaluated successfully.
    /// </summary>
    NotYetEvaluated = 0x0001,

    /// <summary>
    ///     This flag indicates that the field's evaluation gave proper feedback.
    /// </summary>
    Success = 0x0002,

    /// <summary>
    ///     This flag indicates that the field's evaluator wasn't found in the registry.
    ///     This can happen if your field is configured can use self-registered custom evaluator
    /// </summary>
    EvaluatorNotFound = 0x0004,

    /// <summary>
    ///     This flag indicates that it cannot parse the field code string correctly or find
    ///     the object in field code string code or find the appropriate evaluator scope.
    /// </summary>
    SyntaxError = 0x0008,

    /// <summary>
    ///     This flag indicates that the customer evaluation class does not exist or it has
    ///     been unloaded or the field is set to update on open or something causes it to be
    ///     invaluated when the evaluation calls are made.
    /// </summary>
    InvalidCode = 0x0010,

    /// <summary>
    ///     This flag indicates that setValue() receives a matched string that cannot
    ///     convert a long integer.
    /// </summary>
    InvalidContext = 0x0020,

    /// <summary>
    ///     This is a diagnostic flag that tells you that an error other then those
    ///     previously listed has occurred that prevented the field from being evaluated.
    /// </summary>
    OtherError = 0x0040
}
