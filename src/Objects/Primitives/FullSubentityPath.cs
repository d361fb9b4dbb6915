using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Full path to a subentity: the chain of object ids from the outermost container (e.g. a block reference) down to the
/// entity, plus which subentity of that entity is meant (its type and graphics marker).
/// </summary>
[PublicAPI]
public sealed class FullSubentityPath
{
    /// <summary>
    /// Keeps the given array as it is; it is not copied.
    /// </summary>
    public FullSubentityPath([NotNull] ObjectId[] objectIds, SubentityType subentityType, [NotNull] GsMarker gsMarker)
    {
        Guard.ThrowIf.Argument.IsNull(objectIds);
        Guard.ThrowIf.Argument.IsNull(gsMarker);
        ObjectIds = objectIds;
        SubentityType = subentityType;
        GsMarker = gsMarker;
    }

    /// <summary>
    /// The ids from the outermost container to the entity itself (the last one).
    /// </summary>
    [NotNull]
    public IReadOnlyList<ObjectId> ObjectIds { get; }

    /// <summary>
    /// The kind of subentity.
    /// </summary>
    public SubentityType SubentityType { get; }

    /// <summary>
    /// The graphics marker of the subentity.
    /// </summary>
    [NotNull]
    public GsMarker GsMarker { get; }
}
