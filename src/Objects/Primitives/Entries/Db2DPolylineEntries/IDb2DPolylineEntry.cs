/*
 * Entry for 2D polyline vertices that can also replace an existing vertex with another.
 */
namespace Galmeria.CadInterop.Objects.Primitives.Entries.Db2DPolylineEntries
{
	using JetBrains.Annotations;

	[PublicAPI]
	public interface IDb2DPolylineEntry<T> : ICadDbEntry<T> where T : class, IDb2DVertex
	{
		void Replace([NotNull] T oldVertex, [NotNull] T newVertex);
	}
}
