#region Usings

using JetBrains.Annotations;

#endregion

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// The numeric values cross the native boundary and must stay fixed.
/// </summary>
[PublicAPI]
public enum ArcType
{
    ArcSimple = 0,
    ArcSector = 1,
    ArcChord = 2,
}

/// <summary>
///     Describes scaling constraints on a block.
/// </summary>
/// <remarks>wrapper around unmanaged <c>AcDbBlock::BlockScaling</c></remarks>
[PublicAPI]
public enum BlockScaling
{
    Any = 0,
    Uniform = 1,
}
