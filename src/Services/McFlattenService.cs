/*
 * Stack-only wrapper that forwards hidden-edge calculations to an IMcFlattenService. The plane is
 * given by a point on it and its normal in WCS, and the target block table record id is passed
 * through unchanged. The two overloads differ only in projecting one entity or an array of them,
 * and the bool result must be checked.
 */
using JetBrains.Annotations;

using Guard;

using Galmeria.CadInterop.Objects.Primitives;

namespace Galmeria.CadInterop.Services;

[PublicAPI]
public readonly ref struct McFlattenService
{
	internal McFlattenService([NotNull] IMcFlattenService mcFlattenService)
	{
		Guard.ThrowIf.Argument.IsNull(mcFlattenService);

		_mcFlattenService = mcFlattenService;
	}

	[MustUseReturnValue]
	public bool TryCalculateHiddenEdges(CadPoint3D pointOnPlainInWCS, CadVector3D planeNormalInWCS, ObjectId entityIdForProjection, ObjectId outBlockTableRecordId) =>
		_mcFlattenService.TryCalculateHiddenEdges(pointOnPlainInWCS, planeNormalInWCS, entityIdForProjection, outBlockTableRecordId);

	[MustUseReturnValue]
	public bool TryCalculateHiddenEdges(CadPoint3D pointOnPlainInWCS, CadVector3D planeNormalInWCS, ObjectId[] entitiesIdsForProjection, ObjectId outBlockTableRecordId) =>
		_mcFlattenService.TryCalculateHiddenEdges(pointOnPlainInWCS, planeNormalInWCS, entitiesIdsForProjection, outBlockTableRecordId);

	[NotNull]
	private readonly IMcFlattenService _mcFlattenService;

	/// <summary>
	/// Owns nothing to release; an accessible Dispose lets this ref struct be used in a using
	/// statement.
	/// </summary>
	internal void Dispose()
	{
	}
}
