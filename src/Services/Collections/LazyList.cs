using System.Collections;
using JetBrains.Annotations;
using Galmeria.CadInterop.Services.Pools;

namespace Galmeria.CadInterop.Services.Collections;

/// <summary>
/// A <see cref="List{T}"/> which does not allocate until it is actually needed.
/// </summary>
internal sealed class LazyList<T> :
	IDisposable
{
	private List<T>?	_listImplementation;

	[NotNull]
	private List<T>		ListImplementation	=> _listImplementation ??= ListPool<T>.Get();

	/// <summary>
	/// Stays false until the first Add, so enumeration alone never takes a list from the pool.
	/// </summary>
	private bool		IsInitialized		=> _listImplementation is not null;

	[NotNull]
	private static readonly
	IEnumerable<T> EmptyEnumerable = Enumerable.Empty<T>();

	[NotNull]
	public IEnumerator<T> GetEnumerator() =>
		IsInitialized ? ListImplementation.GetEnumerator() : EmptyEnumerable.GetEnumerator();

	/// <summary>
	/// Adds <paramref name="item"/> to this instance.
	/// </summary>
	public void Add(T item) => ListImplementation.Add(item);

	/// <inheritdoc />
	public void Dispose()
	{
		// Only a list actually taken is returned; the field still points at it afterwards.
		if (IsInitialized)
			ListPool<T>.Return(ListImplementation);
	}
}
