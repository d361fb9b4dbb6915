using System;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives.MText;

/// <summary>Internal interface of multiline text objects.</summary>
/// <remarks>Not found in ObjectDBX. The acad api invokes the protected methods of McDbMText.</remarks>
internal interface IMTextInternal : IDisposable
{
    /// <summary>Gets the actual width of the text in drawing units.</summary>
    /// <returns>The width in drawing units.</returns>
    Double ActualWidth();

    /// <summary>Gets the actual height of the text in drawing units.</summary>
    /// <returns>The height in drawing units.</returns>
    Double ActualHeight();

    /// <summary>Gets bounding points of the object. Only needed for LISP interface.</summary>
    /// <returns>The bounding points.</returns>
    [NotNull]
    IReadOnlyList<CadPoint3D> GetBoundingPoints();
}
