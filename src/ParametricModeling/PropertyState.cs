/*
 * Stores an identifier, a name, a description, expression text and a numeric value, all read-only
 * after construction.
 */
using Guard;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.ParametricModeling;

[PublicAPI]
public sealed class PropertyState
{
	public PropertyState(Guid propertyId, [NotNull] string name, [NotNull] string description,
		[NotNull] string expression, double value)
	{
		// All three strings are guarded before any property is set. The value is stored as given,
		// and nothing here computes it from the expression.
		Guard.ThrowIf.Argument.IsNull(name, nameof(name));
		Guard.ThrowIf.Argument.IsNull(description, nameof(description));
		Guard.ThrowIf.Argument.IsNull(expression, nameof(expression));

		PropertyId	= propertyId;
		Name		= name;
		Description	= description;
		Expression	= expression;
		Value		= value;
	}

	public Guid PropertyId { get; }
	[NotNull] public string Name { get; }
	[NotNull] public string Description { get; }
	[NotNull] public string Expression { get; }
	public double Value { get; }
}
