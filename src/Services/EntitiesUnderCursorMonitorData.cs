/*
 * Groups the GS markers found under the cursor by the entity they belong to. It pairs the two
 * input sequences by position and builds a read-only dictionary from them.
 */
#region Usings

using System.Collections.Generic;
using System.Collections.Immutable;
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;
using Nanosoft.Collections.WriteProtected.Constant.Dictionary;

using static Guard.ThrowIf;

#endregion

namespace Galmeria.CadInterop.Services;

[PublicAPI]
public readonly struct EntitiesUnderCursorMonitorData
{
    public ConstantDictionary<ObjectId, IReadOnlyList<GsMarker>> EntitiesWithGsMarks { get; }


    internal EntitiesUnderCursorMonitorData(
        ObjectId[] entitiesUnderCursor,
        IReadOnlyList<GsMarker> gsMarkers
    )
    {
        Argument.IsNull(entitiesUnderCursor);
        Argument.IsNull(gsMarkers);
        // The loop below indexes gsMarkers by each entity's position, so the two counts must be
        // equal.
        Invariant.Failed(
            gsMarkers.Count == entitiesUnderCursor.Length
            , $"{nameof(gsMarkers)}.{nameof(gsMarkers.Count)}"
            + $" != {nameof(entitiesUnderCursor)}.{nameof(entitiesUnderCursor.Length)}"
        );

        var map = new Dictionary<ObjectId, List<GsMarker>>();
        for (var i = 0; i < entitiesUnderCursor.Length; i++)
        {
            var entity = entitiesUnderCursor[i];
            // Example: entities [A, B, A] with markers [m1, m2, m3] give A → [m1, m3] and B →
            // [m2], keeping input order.
            if (map.TryGetValue(entity, out var list) is false || list is null)
                map.Add(entity, [gsMarkers[i]]);
            else
                list.Add(gsMarkers[i]);
        }

        // Each entity's marker list is exposed through IReadOnlyList<GsMarker>.
        EntitiesWithGsMarks = map.ToConstantDictionary(
            pair => pair.Key
            , pair => (IReadOnlyList<GsMarker>)pair.Value
        );
    }
}
