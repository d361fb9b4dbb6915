#region Usings

using JetBrains.Annotations;

#endregion

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
///     Bool operation that should be performed in this solid against the target or against this solid.
/// </summary>
[PublicAPI]
public enum BoolOperationType
{
    Unite = 0,
    Intersect = 1,
    Subtract = 2,
}

/// <summary>
/// The numeric values are fixed for interop.
/// </summary>
[PublicAPI]
public enum BreakPointType
{
    Dynamic = 0,
    Static = 1,
    Static2Point = 2,
}
