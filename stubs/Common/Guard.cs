// Stand-in for the maker's common library (Guard): only the members the library calls.
using System.Runtime.CompilerServices;

namespace Guard;

/// <summary>
/// Argument, field and condition checks. Each check throws when the rule is broken and returns
/// nothing else; a condition passed to *.Failed is the one that must hold.
/// </summary>
public static class ThrowIf
{
	public static class Argument
	{
		public static T IsNull<T>(T value, [CallerArgumentExpression(nameof(value))] string name = null)
			=> value is null ? throw new ArgumentNullException(name) : value;

		public static void IsIntPtrZero(nint value, [CallerArgumentExpression(nameof(value))] string name = null)
		{
			if (value == 0) throw new ArgumentException("Pointer is zero.", name);
		}

		public static void IsStructNotInitialized(bool isInitialized, [CallerArgumentExpression(nameof(isInitialized))] string name = null)
		{
			if (!isInitialized) throw new ArgumentException("Struct is not initialized.", name);
		}

		public static void Negative(int value, [CallerArgumentExpression(nameof(value))] string name = null)
		{
			if (value < 0) throw new ArgumentOutOfRangeException(name, value, "Value is negative.");
		}
	}

	public static class Variable
	{
		public static T IsNull<T>(T value, [CallerArgumentExpression(nameof(value))] string name = null)
			=> value is null ? throw new InvalidOperationException($"Variable {name} is null.") : value;

		public static void IsIntPtrZero(nint value, [CallerArgumentExpression(nameof(value))] string name = null)
		{
			if (value == 0) throw new InvalidOperationException($"Variable {name} is zero.");
		}
	}

	public static class Field
	{
		public static T IsNull<T>(T value, [CallerArgumentExpression(nameof(value))] string name = null)
			=> value is null ? throw new InvalidOperationException($"Field {name} is null.") : value;

		public static void NegativeOrZero(int value, [CallerArgumentExpression(nameof(value))] string name = null)
		{
			if (value <= 0) throw new InvalidOperationException($"Field {name} is negative or zero.");
		}
	}

	public static class Precondition
	{
		public static void Failed(bool condition, [CallerArgumentExpression(nameof(condition))] string message = null)
		{
			if (!condition) throw new InvalidOperationException($"Precondition failed: {message}");
		}
	}

	public static class Postcondition
	{
		public static void Failed(bool condition, [CallerArgumentExpression(nameof(condition))] string message = null)
		{
			if (!condition) throw new InvalidOperationException($"Postcondition failed: {message}");
		}
	}

	public static class Invariant
	{
		public static void Failed(bool condition, [CallerArgumentExpression(nameof(condition))] string message = null)
		{
			if (!condition) throw new InvalidOperationException($"Invariant failed: {message}");
		}
	}
}
