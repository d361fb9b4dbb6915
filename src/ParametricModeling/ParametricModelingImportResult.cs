/*
 * Immutable record of an imported parametric part: its name, id, variables and planar sketches.
 * The constructor rejects a null name or null lists, but does not check the items in those lists.
 * The lists are stored by reference, so later changes made by their creator stay visible through
 * the properties.
 */
using JetBrains.Annotations;

using Guard;

namespace Galmeria.CadInterop.ParametricModeling;

[PublicAPI]
public sealed class ParametricModelingImportResult
{
    public ParametricModelingImportResult(
        [NotNull] string partName,
        Guid partId,
        [NotNull] [ItemNotNull] IReadOnlyList<Variable> variables,
        [NotNull] [ItemNotNull] IReadOnlyList<PlanarSketch> planarSketches)
    {
        Guard.ThrowIf.Argument.IsNull(partName);
        Guard.ThrowIf.Argument.IsNull(variables);
        Guard.ThrowIf.Argument.IsNull(planarSketches);

        PartName = partName;
        PartId = partId;
        Variables = variables;
        PlanarSketches = planarSketches;
    }

    [NotNull]
    public string PartName { get; }

    public Guid PartId { get; }

    [NotNull]
    [ItemNotNull]
    public IReadOnlyList<Variable> Variables { get; }

    [NotNull]
    [ItemNotNull]
    public IReadOnlyList<PlanarSketch> PlanarSketches { get; }
}
