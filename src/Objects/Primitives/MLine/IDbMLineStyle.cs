using System;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives.MLine;

/// <summary>Interface of mline style object.</summary>
[PublicAPI]
public interface IDbMLineStyle : ICadDbObject
{
    /// <summary>Textual description of this style, if any has been associated with it.</summary>
    [NotNull]
    String Description { get; set; }

    /// <summary>Name of this style, which is the key reference for lookup in the mline styles dictionary.</summary>
    /// <exception cref="InvalidOperationException">The object is in the database.</exception>
    [NotNull]
    String Name { get; set; }

    /// <summary>True if miter lines are to be shown.</summary>
    Boolean ShowMiters { get; set; }

    /// <summary>Specifies whether a square cap line is drawn across the start of the mline.</summary>
    Boolean StartSquareCap { get; set; }

    /// <summary>Specifies whether a round cap line is drawn across the start of the mline.</summary>
    Boolean StartRoundCap { get; set; }

    /// <summary>Specifies whether an arc is drawn across the multi-seg lines.</summary>
    Boolean StartInnerArcs { get; set; }

    /// <summary>Specifies whether a square cap line is drawn across the end of the mline.</summary>
    Boolean EndSquareCap { get; set; }

    /// <summary>Specifies whether a round cap line is drawn across the end of the mline.</summary>
    Boolean EndRoundCap { get; set; }

    /// <summary>Specifies whether an arc is drawn across the multi-seg lines.</summary>
    Boolean EndInnerArcs { get; set; }

    /// <summary>Fill color of this mline style.</summary>
    Color FillColor { get; set; }

    /// <summary>Specifies whether the fill color will be used when drawing this mline.</summary>
    Boolean Filled { get; set; }

    /// <summary>Initial angle of the start multi-seg lines, present when StartInnerArcs.</summary>
    Double StartAngle { get; set; }

    /// <summary>Initial angle of the end multi-seg lines, present when EndInnerArcs.</summary>
    Double EndAngle { get; set; }

    /// <summary>Gets the number of "elements (limbs)" defined in this multi-line style.</summary>
    Int32 NumElements { get; }

    /// <summary>Calls constructor which sets the name to "Standard" and the description to "Standard Mline Style".</summary>
    void InitMLineStyle();

    /// <summary>Assigns the given style to the current style, only if this object is not database resident, and copies the
    /// coordinate array correctly.</summary>
    /// <param name="source">The source for the new values.</param>
    /// <param name="checkIfReferenced">True if has to check that the mline style is not referenced.</param>
    void Set([NotNull] IDbMLineStyle source, Boolean checkIfReferenced = true);

    /// <summary>Adds an element (i.e., a pair of lines that parallel the implied MLine path) to the list of elements.</summary>
    /// <param name="offset">The distance (measured perpendicular to the path) to which this element is offset.
    /// Must range from -0.5 to 0.5.</param>
    /// <param name="color">The color with which a stroke tracing this element will be rendered.</param>
    /// <param name="lineTypeId">The appropriate object ID of the linetype record to be pointed at.</param>
    /// <param name="checkIfReferenced">True if has to check that the mline style is not referenced.</param>
    /// <returns>The 0-based index location of the offset (in mline style container).</returns>
    Int32 AddElement(Double offset, Color color, ObjectId lineTypeId, Boolean checkIfReferenced = true);

    /// <summary>Removes the element (line set) at index elem.</summary>
    /// <param name="elem">The element being removed.</param>
    void RemoveElementAt(Int32 elem);

    /// <summary>Redefines the element (i.e., a pair of lines that parallel the implied MLine path) of the list of elements.</summary>
    /// <param name="elem">The index of the element being redefined.</param>
    /// <param name="offset">The distance (measured perpendicular to the path) to which this element is offset.
    /// Must range from -0.5 to 0.5.</param>
    /// <param name="color">The color with which a stroke tracing this element will be rendered.</param>
    /// <param name="lineTypeId">The appropriate object ID of the linetype record to be pointed at.</param>
    void SetElement(Int32 elem, Double offset, Color color, ObjectId lineTypeId);

    /// <summary>Obtains the information about the element (line set) at index elem.</summary>
    /// <param name="elem">The index of the element being queried.</param>
    /// <param name="offset">The offset.</param>
    /// <param name="color">The color.</param>
    /// <param name="lineTypeId">The lineType ObjectId.</param>
    void GetElementAt(Int32 elem, out Double offset, out Color color, out ObjectId lineTypeId);
}
