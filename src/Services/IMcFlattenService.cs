/*
 * Internal service with two TryCalculateHiddenEdges overloads, one for a single entity id and one
 * for an id array. Both take a point and a normal in WCS that define a plane, plus an output block
 * table record id, and return a bool that must be used.
 */
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;

#nullable enable
namespace Galmeria.CadInterop.Services
{
  [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
  internal interface IMcFlattenService
  {
    [MustUseReturnValue]
    bool TryCalculateHiddenEdges(
      CadPoint3D pointOnPlainInWCS,
      CadVector3D planeNormalInWCS,
      ObjectId entityIdForProjection,
      ObjectId outBlockTableRecordId);

    [MustUseReturnValue]
    bool TryCalculateHiddenEdges(
      CadPoint3D pointOnPlainInWCS,
      CadVector3D planeNormalInWCS,
      ObjectId[] entitiesIdsForProjection,
      ObjectId outBlockTableRecordId);
  }
}
