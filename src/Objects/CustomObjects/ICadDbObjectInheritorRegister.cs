#region Usings

using JetBrains.Annotations;
using Guard;

#endregion

namespace Galmeria.CadInterop.Objects.CustomObjects;

/// <summary>
///     Provides a mechanism to register CAD objects extending <see cref="CadDbEntityBase" /> and <see cref="CadDbObjectBase" />
///     in AutoCAD.
/// </summary>
[UsedImplicitly]
internal interface ICadDbObjectInheritorRegister
{
    #region Instance members

    /// <summary>
    /// Registers T with the host. The returned descriptor is the key for adding osnap modes and
    /// menus for that type.
    /// </summary>
    [NotNull]
    CadObjectDescriptor AddCadDbEntityInheritor<T>()
        where T : CadDbEntityBase;

    [NotNull]
    CadObjectDescriptor AddCadDbObjectInheritor<T>()
        where T : CadDbObjectBase;

    #endregion
}
