using JetBrains.Annotations;
using Nanosoft.Common.CodeConventions.Attributes;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Identifies a graphics view: the window it is shown in and the host's viewport object behind it.
/// </summary>
[PublicAPI]
[ValueType]
public readonly struct GsViewId : IEquatable<GsViewId>
{
    public GsViewId(int windowId, nint viewObjectId)
    {
        WindowId = windowId;
        ViewObjectId = viewObjectId;
    }

    /// <summary>
    /// The window the view is shown in.
    /// </summary>
    public int WindowId { get; }

    /// <summary>
    /// The host's viewport object behind the view.
    /// </summary>
    public nint ViewObjectId { get; }

    public static bool operator ==(GsViewId left, GsViewId right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(GsViewId left, GsViewId right)
    {
        return !left.Equals(right);
    }

    public bool Equals(GsViewId other)
    {
        return WindowId == other.WindowId && ViewObjectId == other.ViewObjectId;
    }

    public override bool Equals(object obj)
    {
        return obj is GsViewId other && Equals(other);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(WindowId, ViewObjectId);
    }
}
