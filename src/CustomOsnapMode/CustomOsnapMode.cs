#region Usings


using JetBrains.Annotations;

using Galmeria.CadInterop.CustomGrip;
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.CustomObjects;

using Guard;
using Nanosoft.Scaffolding;
using Galmeria.CadInterop.Objects.Primitives;

#endregion

namespace Galmeria.CadInterop.CustomOsnapMode;

/// <summary>
/// Supplies the snap points for one custom osnap mode. Return an empty array, never null, when the
/// entity has no point to offer.
/// </summary>
[PublicAPI]
public interface ICustomOsnapInfo
{
    #region Public Methods

    /// <summary>
    ///     Returns a list of customOsnap points for the passed entity.
    /// </summary>
    /// <param name="cadEnvironment">The environment the custom grip is asked for</param>
    /// <param name="pickedObject">The entity for which to return the grip data.</param>
    /// <param name="gsSelectionMark">The graphics system selection marker for <paramref name="pickedObject" /></param>
    [NotNull]
    CadPoint3D[] GetOsnapPoints(
        CadEnvironment cadEnvironment,
        [NotNull] CadDbEntityBase pickedObject,
        GsMarker gsSelectionMark,
        CadPoint3D pickPoint,
        CadPoint3D lastPoint,
        CadMatrix3D viewXform
    );
    
    #endregion
}

/// <summary>
/// Binds custom osnap modes to a registered object type, as described by its CadObjectDescriptor.
/// </summary>
[UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
internal interface ICustomOsnapManager
{
    #region Public Methods

    /// <summary>
    /// descriptor is the value returned by ICadDbObjectInheritorRegister for the entity type that
    /// the mode applies to.
    /// </summary>
    void AddCustomOsnapMode([NotNull] CadObjectDescriptor descriptor, [NotNull] ICustomOsnapMode customOsnapMode);

    /// <summary>
    /// Pass the same instance that was given to AddCustomOsnapMode.
    /// </summary>
    void RemoveCustomOsnapMode([NotNull] ICustomOsnapMode customOsnapMode);
    
    #endregion
}

/// <summary>
/// Bundles everything the host needs for one custom snap: an identifying name, tooltip text, point
/// source and marker glyph.
/// </summary>
[PublicAPI]
public interface ICustomOsnapMode
{
    #region Instance members

    /// <summary>
    /// Key used to activate and deactivate the mode through ICustomOsnapActivator.
    /// </summary>
    [NotNull]
    string Name { get; }

    [NotNull]
    string Tooltip { get; }

    [NotNull]
    ICustomOsnapInfo CustomOsnapInfo { get; }

    /// <summary>
    /// Marker drawn at a snapped point. SetLocation is called before SubViewportDraw.
    /// </summary>
    [NotNull]
    IGlyph Glyph { get; }
    
    #endregion
}
