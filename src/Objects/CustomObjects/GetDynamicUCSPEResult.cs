/*
 * Immutable carrier for planes, vertices, indices and three sizes. Any array may be null. The
 * arrays are stored by reference, so their elements can still change after construction even
 * though the struct is readonly.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Nanosoft.Common.CodeConventions.Attributes;

namespace Galmeria.CadInterop.Objects.CustomObjects
{
    [PublicAPI]
    public readonly struct GetDynamicUCSPEResult
    {
        public GetDynamicUCSPEResult(
            [CanBeNull] CadPlane[] planes,
            [CanBeNull] CadPoint3D[] vertices,
            [CanBeNull] int[] indices,
            double distToEdge,
            double objWidth,
            double objHeight)
        {
            Planes = planes;
            Vertices = vertices;
            Indices = indices;
            DistToEdge = distToEdge;
            ObjWidth = objWidth;
            ObjHeight = objHeight;
        }

        [CanBeNull]
        public CadPlane[] Planes { get; }
        [CanBeNull]
        public CadPoint3D[] Vertices { get; }
        [CanBeNull]
        public int[] Indices { get; }
        public double DistToEdge { get; }
        public double ObjWidth { get; }
        public double ObjHeight { get; }
    }
}
