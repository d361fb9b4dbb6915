/*
 * Internal service that opens a database object by ObjectId in a given OpenMode as a requested
 * ICadDbObject subtype T; one overload adds a flag for opening erased objects. A true result
 * guarantees a non-null out object, and the result must be used.
 */
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;

#nullable enable
namespace Galmeria.CadInterop.Services
{
  [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
  internal interface IOpenCadObjectService
  {
    [ContractAnnotation("=> false; => true, openedObject:notnull")]
    [MustUseReturnValue]
    bool TryOpen<T>(
      ObjectId id,
      OpenMode mode,
      bool openErasedOne,
      [CanBeNull] out T openedObject)
      where T : ICadDbObject;

    [ContractAnnotation("=> false; => true, openedObject:notnull")]
    [MustUseReturnValue]
    bool TryOpen<T>(ObjectId id, OpenMode mode, [CanBeNull] out T openedObject) where T : ICadDbObject;
  }
}
