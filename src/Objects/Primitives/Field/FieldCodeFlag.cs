namespace Galmeria.CadInterop.Objects.Primitives.Field;

[PublicAPI, Flags]
public enum FieldCodeFlag
{
    FieldCode = 0x1,
    EvaluatedText = 0x2,
    EvaluatedChildren = 0x4,
    ObjectReference = 0x8,
    AddMarkers = 0x10,
    EscapeBackslash = 0x20,
    StripOptions = 0x40,
    PreserveFields = 0x80,
    /// <summary>
    /// The internal-use flags should not be passed by callers.
    /// </summary>
    TextField = 0x100, //internal use only

    PreserveOptions = 0x200, //internal use only
    DetachChildren = 0x400, //internal use only
    ChildObjectReference = 0x800, //internal use only
    /// <summary>
    /// Members are single bits and can be combined.
    /// </summary>
    ForExpression = 0x1000
}
