/*
 * Public reactor contract with two ObjectDeserialized overloads, one for CadDbObjectBase and one
 * for CadDbEntityBase; the compiler picks between them by the argument's static type.
 */
using Galmeria.CadInterop.Objects.CustomObjects;
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;

#nullable enable
namespace Galmeria.CadInterop.Reactors.ObjectReactors
{
  [PublicAPI]
  public interface IDbObjectDeserializationReactor
  {
    void ObjectDeserialized(
      CadEnvironment cadEnvironment,
      [NotNull] CadDbObjectBase cadDbObjectBase);

    void ObjectDeserialized(CadEnvironment cadEnvironment, [NotNull] CadDbEntityBase cadDbEntityBase);
  }
}
