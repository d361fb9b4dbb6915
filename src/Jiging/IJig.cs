/*
 * Defines the public jig API. The non-generic IJig only appends the jigged entity to the database,
 * while IJig<T> adds disposal and four acquire methods that prompt for an angle, a distance or a
 * point. Each acquire method feeds the sampled value to a caller-supplied sampler that updates the
 * entity of type T, and returns a DragResult that callers must read.
 */
#region Usings

using System;

using JetBrains.Annotations;

using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Services;
using Galmeria.CadInterop.Objects.Primitives;
using Guard;

#endregion

namespace Galmeria.CadInterop.Jiging;

/// <summary>
/// A jig of any entity type.
/// </summary>
[PublicAPI]
public interface IJig
{
    /// <summary>
    /// Adds the jigged entity to the database and returns its id.
    /// </summary>
    ObjectId Append();
}

[PublicAPI]
public interface IJig<out T> : IJig, IDisposable
    where T : class, ICadDbEntity
{
    #region Instance members

    [MustUseReturnValue]
    DragResult AcquireAngle(
        out double angle,
        CadPoint3D basePoint,
        [NotNull] DragPrompt prompt,
        JigCursorType cursorType,
        UserInputControls inputControls,
        [NotNull] Action<T, double> sampler
    );

    [MustUseReturnValue]
    DragResult AcquireDistance(
        out double distance,
        CadPoint3D basePoint,
        [NotNull] DragPrompt prompt,
        JigCursorType cursorType,
        UserInputControls inputControls,
        [NotNull] Action<T, double> sampler
    );

    [MustUseReturnValue]
    DragResult AcquirePoint(
        out CadPoint3D point,
        out MonitorData monitorData,
        [NotNull] CadDocumentCookie document,
        [NotNull] DragPrompt prompt,
        JigCursorType cursorType,
        UserInputControls inputControls,
        [NotNull] Action<T, CadPoint3D, MonitorData> sampler
    );

    /// <summary>
    /// Unlike the overload above, this one also takes a base point for the point prompt.
    /// </summary>
    [MustUseReturnValue]
    DragResult AcquirePoint(
        out CadPoint3D point,
        out MonitorData monitorData,
        [NotNull] CadDocumentCookie document,
        CadPoint3D basePoint,
        [NotNull] DragPrompt prompt,
        JigCursorType cursorType,
        UserInputControls inputControls,
        [NotNull] Action<T, CadPoint3D, MonitorData> sampler
    );

    /// <summary>
    /// Redeclared with new, so this member hides IJig.Append; an implementing class can map both to
    /// one method.
    /// </summary>
    new ObjectId Append();
    
    #endregion
}

/// <summary>
/// These numeric values cross into native code through SamplerDelegate, so they must not be
/// renumbered.
/// </summary>
[PublicAPI]
public enum DragStatus
{
    Modeless = 0,
    NoChange = 1,
    Cancel = 2,
    Other = 3,
    Null = 4,
    Normal = 5,
    KeyWord = 6,
}
