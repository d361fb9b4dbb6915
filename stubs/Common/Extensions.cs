// Stand-in for the maker's common library (collection extensions).
namespace Nanosoft.Extensions;

public static class CollectionExtensions
{
	public static bool IsEmpty<T>(this IReadOnlyCollection<T> collection) => collection.Count == 0;
}
