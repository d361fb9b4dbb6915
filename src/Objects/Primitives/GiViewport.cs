using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Stack-only wrapper over the host viewport an object is being drawn into.
/// </summary>
[PublicAPI]
public readonly ref struct GiViewport
{
    [NotNull]
    private readonly IGiViewport _viewport;

    internal GiViewport([NotNull] IGiViewport viewport)
    {
        Guard.ThrowIf.Argument.IsNull(viewport);

        _viewport = viewport;
    }
}
