/*
 * Internal service that turns CAD geometry into Mesh values: one TryConvert overload per kind
 * (generic entity, face, polygon mesh, polyface mesh, 3D solid, surface, region, subdivision mesh)
 * plus Convert for block references. The generic entity, solid, surface and region overloads also
 * take IFaceterSettings, whose two values are read per CadEnvironment. The face and mesh kinds
 * take no settings.
 */
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;
using System.Collections.Generic;

#nullable enable
namespace Galmeria.CadInterop.Services
{
  [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
  internal interface IEntityToMeshConverter
  {
    /// <summary>
    /// Each TryConvert is Pure and annotated so that true implies a non-null mesh and false a null
    /// one. The compiler chooses the overload by the argument's static type, so a value typed as
    /// ICadDbEntity always binds here.
    /// </summary>
    [ContractAnnotation("=> true, mesh : notnull; => false, mesh : null")]
    [Pure]
    bool TryConvert(
      [NotNull] ICadDbEntity entity,
      [NotNull] IFaceterSettings faceterSettings,
      out Mesh mesh);

    [ContractAnnotation("=> true, mesh : notnull; => false, mesh : null")]
    [Pure]
    bool TryConvert([NotNull] IDbFace face, out Mesh mesh);

    [ContractAnnotation("=> true, mesh : notnull; => false, mesh : null")]
    [Pure]
    bool TryConvert([NotNull] IDbPolygonMesh polygonMesh, out Mesh mesh);

    [ContractAnnotation("=> true, mesh : notnull; => false, mesh : null")]
    [Pure]
    bool TryConvert([NotNull] IDbPolyFaceMesh polyFaceMesh, out Mesh mesh);

    [ContractAnnotation("=> true, mesh : notnull; => false, mesh : null")]
    [Pure]
    bool TryConvert([NotNull] IDb3DSolid solid, [NotNull] IFaceterSettings faceterSettings, out Mesh mesh);

    [ContractAnnotation("=> true, mesh : notnull; => false, mesh : null")]
    [Pure]
    bool TryConvert(
      [NotNull] IDbSurface surface,
      [NotNull] IFaceterSettings faceterSettings,
      out Mesh mesh);

    [ContractAnnotation("=> true, mesh : notnull; => false, mesh : null")]
    [Pure]
    bool TryConvert(
      [NotNull] IDbRegion region,
      [NotNull] IFaceterSettings faceterSettings,
      out Mesh mesh);

    [ContractAnnotation("=> true, mesh : notnull; => false, mesh : null")]
    [Pure]
    bool TryConvert([NotNull] IDbSubDMesh subDMesh, out Mesh mesh);

    /// <summary>
    /// Block references yield a non-null list of non-null meshes and no bool, so callers learn
    /// whether anything was converted only from the list's count.
    /// </summary>
    [NotNull]
    [ItemNotNull]
    [Pure]
    IReadOnlyList<Mesh> Convert(
      [NotNull] IDbBlockReference blockReference,
      [NotNull] IFaceterSettings faceterSettings);
  }
}
