using JetBrains.Annotations;

namespace Microsoft.CodeAnalysis;

/// <summary>
/// Marks the attribute as used so analyzers do not flag it as unused.
/// </summary>
[UsedImplicitly]
sealed class EmbeddedAttribute
	: Attribute;
