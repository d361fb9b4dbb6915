/*
 * Names the context in which a data link's source is requested, numbered implicitly from Unknown =
 * 0.
 */
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

[PublicAPI]
public enum DataLinkGetSourceContext
{
    Unknown,
    Etransmit,
    XrefManager,
    FileWatcher,
    Other
}
