/*
 * Contract for appending a new database object of type T and returning it.
 */
namespace Galmeria.CadInterop.Objects
{
	using JetBrains.Annotations;

	[PublicAPI]
	public interface ICadDbEntry<out T> where T : class, ICadDbObject
	{
		[NotNull]
		T Append();
	}
}
