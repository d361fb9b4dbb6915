/*
 * Converts CAD database objects of several kinds into Mesh values by null-checking each argument
 * and passing it to the injected IEntityToMeshConverter, which does the actual conversion. Each
 * TryConvert overload follows the Try pattern: a false result comes with a null mesh, as the
 * contract annotations state. The general entity, solid, surface and region overloads also need
 * faceter settings, while the face, polygon mesh, polyface mesh and subdivision mesh overloads do
 * not. A block reference is the one case that returns a list of meshes instead of a single mesh.
 */
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.Primitives;

namespace Galmeria.CadInterop.Services;

/// <summary>
/// As a readonly ref struct it can only live on the stack, so it cannot be boxed, stored in class
/// fields or captured by lambdas; the internal constructor and Dispose keep creation and cleanup
/// inside this assembly.
/// </summary>
[PublicAPI]
public readonly ref struct EntityToMeshConverter {
  /// <summary>
  /// Every conversion is delegated to this field, and the constructor guard ensures it is never
  /// null.
  /// </summary>
  [NotNull]
  private readonly IEntityToMeshConverter _entityToMeshConverter;

  /// <exclude />
  internal EntityToMeshConverter([NotNull] IEntityToMeshConverter entityToMeshConverter) {
    Guard.ThrowIf.Argument.IsNull(entityToMeshConverter);
    _entityToMeshConverter = entityToMeshConverter;
  }

  /// <summary>
  /// Pure tells code analysis that the call has no visible side effects, so an ignored result is
  /// flagged.
  /// </summary>
  [Pure]
  [ContractAnnotation("=> true, mesh : notnull; => false, mesh : null")]
  public bool TryConvert(ICadDbEntity entity, IFaceterSettings faceterSettings, out Mesh mesh) {
    // Both arguments are checked before delegating, so a null fails here before any conversion is
    // attempted.
    Guard.ThrowIf.Argument.IsNull(entity);
    Guard.ThrowIf.Argument.IsNull(faceterSettings);
    return _entityToMeshConverter.TryConvert(entity, faceterSettings, out mesh);
  }

  [Pure]
  [ContractAnnotation("=> true, mesh : notnull; => false, mesh : null")]
  public bool TryConvert(IDbFace face, out Mesh mesh) {
    Guard.ThrowIf.Argument.IsNull(face);
    return _entityToMeshConverter.TryConvert(face, out mesh);
  }

  [Pure]
  [ContractAnnotation("=> true, mesh : notnull; => false, mesh : null")]
  public bool TryConvert(IDbPolygonMesh polygonMesh, out Mesh mesh) {
    Guard.ThrowIf.Argument.IsNull(polygonMesh);
    return _entityToMeshConverter.TryConvert(polygonMesh, out mesh);
  }

  [Pure]
  [ContractAnnotation("=> true, mesh : notnull; => false, mesh : null")]
  public bool TryConvert(IDbPolyFaceMesh polyFaceMesh, out Mesh mesh) {
    Guard.ThrowIf.Argument.IsNull(polyFaceMesh);
    return _entityToMeshConverter.TryConvert(polyFaceMesh, out mesh);
  }

  [Pure]
  [ContractAnnotation("=> true, mesh : notnull; => false, mesh : null")]
  public bool TryConvert(IDb3DSolid solid, IFaceterSettings faceterSettings, out Mesh mesh) {
    Guard.ThrowIf.Argument.IsNull(solid);
    Guard.ThrowIf.Argument.IsNull(faceterSettings);
    return _entityToMeshConverter.TryConvert(solid, faceterSettings, out mesh);
  }

  [Pure]
  [ContractAnnotation("=> true, mesh : notnull; => false, mesh : null")]
  public bool TryConvert(IDbSurface surface, IFaceterSettings faceterSettings, out Mesh mesh) {
    Guard.ThrowIf.Argument.IsNull(surface);
    Guard.ThrowIf.Argument.IsNull(faceterSettings);
    return _entityToMeshConverter.TryConvert(surface, faceterSettings, out mesh);
  }

  [Pure]
  [ContractAnnotation("=> true, mesh : notnull; => false, mesh : null")]
  public bool TryConvert(IDbRegion region, IFaceterSettings faceterSettings, out Mesh mesh) {
    Guard.ThrowIf.Argument.IsNull(region);
    Guard.ThrowIf.Argument.IsNull(faceterSettings);
    return _entityToMeshConverter.TryConvert(region, faceterSettings, out mesh);
  }

  [Pure]
  [ContractAnnotation("=> true, mesh : notnull; => false, mesh : null")]
  public bool TryConvert(IDbSubDMesh subDMesh, out Mesh mesh) {
    Guard.ThrowIf.Argument.IsNull(subDMesh);
    return _entityToMeshConverter.TryConvert(subDMesh, out mesh);
  }

  /// <summary>
  /// No Try pattern here: the annotations promise a non-null list with non-null items, so callers
  /// check Count rather than null.
  /// </summary>
  [Pure]
  [NotNull]
  [ItemNotNull]
  public IReadOnlyList<Mesh> Convert(IDbBlockReference blockReference, IFaceterSettings faceterSettings) {
    Guard.ThrowIf.Argument.IsNull(blockReference);
    Guard.ThrowIf.Argument.IsNull(faceterSettings);
    return _entityToMeshConverter.Convert(blockReference, faceterSettings);
  }

  /// <exclude />
  internal void Dispose() {
  }
}
