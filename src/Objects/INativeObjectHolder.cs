/*
 * Declares an internal contract for objects exposing a wrapper around their native counterpart,
 * declared NotNull.
 */
#region Usings

using JetBrains.Annotations;

#endregion

namespace Galmeria.CadInterop.Objects;

[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface INativeObjectHolder
{
    #region Instance members

    [NotNull]
    INativeObjectWrapper NativeObject { get; }

    #endregion
}
