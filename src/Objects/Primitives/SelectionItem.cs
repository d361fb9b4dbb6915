/*
 * Holds one selected object's id with the subentity paths picked inside it; an empty path list
 * marks a pick of the whole object, which SelectionSet.Builder relies on when merging.
 */
using JetBrains.Annotations;
using Nanosoft.Collections.WriteProtected.Constant.List;
using Nanosoft.Common.CodeConventions.Attributes;
using ThrowIf = Guard.ThrowIf;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Информация об объекте из набора выбора.
/// </summary>
[PublicAPI]
[ValueType]
public readonly struct SelectionItem
{
    public SelectionItem(
        ObjectId id,
        ConstantList<FullSubentityPath> subentityPaths)
    {
        ThrowIf.Argument.IsNull(id);
        ThrowIf.Argument.IsStructNotInitialized(subentityPaths.IsValid);

        Id = id;
        SubentityPaths = subentityPaths;
    }

    public SelectionItem(ObjectId id)
    {
        ThrowIf.Argument.IsNull(id);

        Id = id;
        // Uses the shared empty list, so the item reads as a whole-object pick and stays valid.
        SubentityPaths = ConstantList<FullSubentityPath>.Empty;
    }

    public ObjectId Id { get; }

    public ConstantList<FullSubentityPath> SubentityPaths { get; }
}
