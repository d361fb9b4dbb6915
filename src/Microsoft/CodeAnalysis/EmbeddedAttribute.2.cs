namespace Microsoft.CodeAnalysis;

/// <summary>
/// Marks embedded attribute types as local to this assembly.
/// </summary>
internal sealed class EmbeddedAttribute : Attribute;
