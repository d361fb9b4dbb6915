namespace Galmeria.CadInterop.Objects.Primitives.DetailSymbol;

/// <summary>
///     Flags for the FlagsOverrides parameter in the Create function.
/// </summary>
[PublicAPI]
public enum OverriddenProperty
{
    /// <summary>
    /// Values are distinct bits, although the enum has no Flags attribute.
    /// </summary>
    ModelEdge = 0x0001,
    IdentifierPosition = 0x0002
}
