/*
 * Entry for 3D polyline vertices that can also replace an existing vertex with another.
 */
namespace Galmeria.CadInterop.Objects.Primitives.Entries.Db3DPolylineEntries
{
	using JetBrains.Annotations;

	[PublicAPI]
	public interface IDb3DPolylineEntry<T> : ICadDbEntry<T> where T : class, IDb3DPolylineVertex
	{
		void Replace([NotNull] T oldVertex, [NotNull] T newVertex);
	}
}
