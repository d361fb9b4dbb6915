/*
 * Immutable snapshot of a parametric variable: its Guid, name, description, expression text and
 * numeric value. The strings are null-checked but may be empty. Value is stored as passed and is
 * never computed from Expression here.
 */
using JetBrains.Annotations;

using Guard;

namespace Galmeria.CadInterop.ParametricModeling;

[PublicAPI]
public sealed class Variable
{
    public Variable(Guid variableId, [NotNull] string name, [NotNull] string description, [NotNull] string expression, double value)
    {
        Guard.ThrowIf.Argument.IsNull(name);
        Guard.ThrowIf.Argument.IsNull(description);
        Guard.ThrowIf.Argument.IsNull(expression);

        VariableId = variableId;
        Name = name;
        Description = description;
        Expression = expression;
        Value = value;
    }

    public Guid VariableId { get; }

    [NotNull]
    public string Name { get; }

    [NotNull]
    public string Description { get; }

    [NotNull]
    public string Expression { get; }

    public double Value { get; }
}
