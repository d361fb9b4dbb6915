
namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
///     See <see cref="CadDbAttributeDefinitionEntry.Update(UpdateOption)" />.
///     Methods on CadDbRotatedDimensionEntry and CadDbAlignedDimensionEntry also use UpdateOption.
/// </summary>
[PublicAPI, Flags]
public enum UpdateOption
{
    // ReSharper disable once InconsistentNaming
    None = 0x00000000,
    /// <summary>
    /// Each member is its own bit, so options can be combined with bitwise OR.
    /// </summary>
    SkipFormat = 0x00000002,
    UpdateRowHeight = 0x00000004,
    UpdateColumnWidth = 0x00000008,
    AllowSourceUpdate = 0x00000010,
    ForceFullSourceUpdate = 0x00000020,
    OverwriteContentModifiedAfterUpdate = 0x00000040,
    OverwriteFormatModifiedAfterUpdate = 0x00000080,
    ForPreview = 0x00000100,
    IncludeXrefs = 0x00000200,
    SkipFormatAfterFirstUpdate = 0x00000400
}
