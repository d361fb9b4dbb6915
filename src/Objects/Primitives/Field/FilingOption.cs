/*
 * Filing flags for IDbField.FilingOption; only SkipFilingResult, valued zero, is defined.
 */
namespace Galmeria.CadInterop.Objects.Primitives.Field;

[PublicAPI, Flags]
public enum FilingOption
{
    SkipFilingResult = 0x0
}
