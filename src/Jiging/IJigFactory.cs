#region Usings

using JetBrains.Annotations;

using Galmeria.CadInterop.Objects;

using Guard;

#endregion

namespace Galmeria.CadInterop.Jiging;

/// <summary>
/// Creates jigs bound to a concrete entity type.
/// </summary>
[UsedImplicitly]
internal interface IJigFactory
{
    #region Instance members

    /// <summary>
    ///     Creates an instance of jig that is supposed to manipulate the objects of given type.
    /// </summary>
    [MustUseReturnValue, NotNull]
    IJig<T> Create<T>()
        where T : class, ICadDbEntity;
    #endregion
}
