namespace Microsoft.CodeAnalysis;

using System;

// ReSharper disable once CheckNamespace
internal sealed class EmbeddedAttribute : Attribute
{
}
