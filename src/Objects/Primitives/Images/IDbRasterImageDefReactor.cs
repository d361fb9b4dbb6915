using System;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives.Images;

/// <summary>Interface of IDbRasterImageDefReactor object.</summary>
[PublicAPI]
public interface IDbRasterImageDefReactor : ICadDbObject
{
    /// <summary>Called when the given object is erased or unerased. When the object to which this reactor is attached is erased
    /// or unerased. The reactor is detached from its owner in the case of erasure and given a chance to delete itself.</summary>
    /// <param name="dbObj">The database object.</param>
    /// <param name="erasing">True if the object is being erased, and false if it is being unerased.</param>
    void Erased([NotNull] ICadDbObject dbObj, Boolean erasing = true);

    /// <summary>Called when the given object is modified. If one of this reactor's owners is modified, this lets the reactor
    /// respond as it sees fit, and also reports the object that modified itself.</summary>
    /// <param name="dbObj">The database object.</param>
    void Modified([NotNull] ICadDbObject dbObj);

    /// <summary>Sent to the user-provided reactor when an object would be deleted. Timing is the crux of trouble with proper
    /// reactor notification when an image would be deleted, whether by erasure, or unloading. It is possible (probable) that
    /// the image might be visible on the screen, and to have the user choose to delete it at the same time any regeneration
    /// thread does need it. Therefore, AutoCAD is responsible for ensuring that the reactor notifications are sent before any
    /// actual work is started, so that the reactor might be given a chance to preempt any asynchronous (non-controllable) calls
    /// to cause a drawable entity to attempt to draw the raster and fail.</summary>
    /// <param name="imageDef">Image definition.</param>
    /// <param name="event">The event that caused the deletion.</param>
    /// <param name="cancelAllowed">True if the application should expect a kDeleteCancel return value.</param>
    /// <returns>Returns true if the user has finished the application's work for this event and the unloading should proceed.
    /// Returns false if the application does not have enough information to determine if the image may be unloaded safely.
    /// In this case, the unload for this image definition, and all others that subsequently ask the application, is deferred
    /// to the end of the current drawing load transaction. The application must be able to determine when this happens
    /// asynchronously (not responding to this request), and get its work in progress done, including releasing DbDatabase
    /// objects that are indirect references to this image (and don't have knowledge of this reactor). If the raster has been
    /// unloaded, use DbRasterImageDef::Load() to restore it when you are ready.</returns>
    Boolean OnDeleteImage([NotNull] IDbRasterImageDef imageDef, DeleteImageEvent @event, Boolean cancelAllowed);
}
