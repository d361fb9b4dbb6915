using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Access with which a database object is opened. The numbers match the host's.
/// </summary>
[PublicAPI]
public enum OpenMode
{
    ForRead = 0,
    ForWrite = 1,
    ForNotify = 2,
}
