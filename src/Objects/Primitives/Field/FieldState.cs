/*
 * Bit flags describing a field's progress, read from IDbField.State.
 */
namespace Galmeria.CadInterop.Objects.Primitives.Field;

[PublicAPI, Flags]
public enum FieldState
{
    Initialized = 0x1,
    Compiled = 0x2,
    Modified = 0x4,
    Evaluated = 0x8,
    HasCache = 0x10,
    HasFormattedString = 0x20
}
