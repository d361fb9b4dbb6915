using System;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives.ModelDocViewStyle;

/// <summary>Text alignment options for the text appearance of the document view style.</summary>
/// <remarks>Not found in ObjectDBX. Translation from McObjectPersistence.Database.ModelDocViewStyle.TextAlignment.</remarks>
[PublicAPI]
public enum TextAlignment : Int32 { TextAlignmentLeft = 0, TextAlignmentCenter = 1, TextAlignmentRight = 2 };
