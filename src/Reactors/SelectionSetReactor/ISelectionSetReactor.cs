/*
 * Public reactor contract whose SelectionChanged receives the environment, the selection set and a
 * non-null CadDatabaseId.
 */
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;

#nullable enable
namespace Galmeria.CadInterop.Reactors.SelectionSetReactor
{
  [PublicAPI]
  public interface ISelectionSetReactor
  {
    void SelectionChanged(
      CadEnvironment cadEnvironment,
      SelectionSet selectionSet,
      [NotNull] CadDatabaseId databaseId);
  }
}
