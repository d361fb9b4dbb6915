using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Host graphics view reported to view reactors.
/// </summary>
[PublicAPI]
public interface IGsView
{
}
