// Stand-in for the maker's common library (write-protected constant list).
using System.Collections;

namespace Nanosoft.Collections.WriteProtected.Constant.List;

/// <summary>
/// A list that can't be changed once built. A default instance is not valid and reads as empty.
/// </summary>
public readonly struct ConstantList<T> : IReadOnlyList<T>
{
	private readonly T[] _items;

	internal ConstantList(T[] items) => _items = items;

	public static ConstantList<T> Empty { get; } = new([]);

	/// <summary>A default instance reads as empty.</summary>
	private T[] Items => _items ?? [];

	public bool IsValid => _items != null;
	public bool IsEmpty => Items.Length == 0;
	public int Count => Items.Length;
	public T this[int index] => Items[index];

	public IEnumerable<T> AsEnumerable() => Items;
	public Enumerator GetEnumerator() => new(Items);
	IEnumerator<T> IEnumerable<T>.GetEnumerator() => ((IEnumerable<T>)Items).GetEnumerator();
	IEnumerator IEnumerable.GetEnumerator() => Items.GetEnumerator();

	public struct Enumerator(T[] items)
	{
		private int _index = -1;

		public bool MoveNext() => ++_index < items.Length;
		public T Current => items[_index];
	}
}

public static class ConstantList
{
	public static Builder<T> CreateBuilder<T>() => new();

	public static ConstantList<T> ToConstantList<T>(this IEnumerable<T> items) => new(items.ToArray());

	public static ConstantList<TR> ToConstantList<T, TR>(this IEnumerable<T> items, Func<T, TR> selector)
		=> new(items.Select(selector).ToArray());

	public sealed class Builder<T>
	{
		private List<T> _items = [];

		public void Add(T item) => _items.Add(item);
		public void AddRange(IEnumerable<T> items) => _items.AddRange(items);

		/// <summary>Hands the items to a constant list; the builder is empty afterwards.</summary>
		public ConstantList<T> MoveToConstant()
		{
			var list = new ConstantList<T>(_items.ToArray());
			_items = [];
			return list;
		}
	}
}
