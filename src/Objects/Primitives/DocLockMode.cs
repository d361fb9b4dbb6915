namespace Galmeria.CadInterop.Objects.Primitives;

using JetBrains.Annotations;

/// <summary>
/// Explicit values 0 to 6. None (0) is the default and is distinct from NotLocked (2).
/// </summary>
[PublicAPI]
public enum DocLockMode
{
    None = 0,
    AutoWrite = 1,
    /// <summary>
    /// Блокировка за данным документом не выставлена, документ доступен для записи всем.
    /// </summary>
    NotLocked = 2,
    Write = 3,
    ProtectedAutoWrite = 4,
    Read = 5,
    XWrite = 6
}
