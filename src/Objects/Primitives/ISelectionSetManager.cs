using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// The host's selection of one document: the current selection set and the ways to pick objects.
/// A pick that is cancelled or finds nothing returns false.
/// </summary>
internal interface ISelectionSetManager
{
    void GetSelectionSet(out SelectionSet selectionSet);

    void SetSelectionSet(SelectionSet selectionSet);

    bool SelectOne([NotNull] string prompt, bool isCadContext, bool anyLevel, out SelectionItem selectionItem);

    bool SelectMany([NotNull] string prompt, bool allowEmpty, bool isCadContext, bool anyLevel, out SelectionSet selectionSet);

    bool InBoxSelection([NotNull] string prompt, bool allowEmpty, bool isCadContext, out SelectionSet selectionSet);

    bool InWindowSelection(CadPoint3D min, CadPoint3D max, bool isCadContext, out SelectionSet selectionSet);

    bool InWindowPolygonSelection([NotNull] CadPoint3D[] polygon, bool isCadContext, out SelectionSet selectionSet);

    bool InFenceSelection([NotNull] CadPoint3D[] fence, bool isCadContext, out SelectionSet selectionSet);

    bool CrossingSelection(CadPoint3D min, CadPoint3D max, bool isCadContext, out SelectionSet selectionSet);

    bool CrossingPolygonSelection([NotNull] CadPoint3D[] polygon, bool isCadContext, out SelectionSet selectionSet);
}
