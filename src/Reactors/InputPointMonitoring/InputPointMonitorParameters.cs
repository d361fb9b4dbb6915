/*
 * Carries the read-only state of one input-point event to the monitors and can render it as
 * multi-line text. Only code in this assembly can construct an instance. The constructor rejects
 * null collections and a null tooltip string, while the viewport draw object and the document may
 * be null. Every value is set once and exposed through get-only properties.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Services;
using JetBrains.Annotations;
using Guard;

namespace Galmeria.CadInterop.Reactors.InputPointMonitoring
{
    [PublicAPI]
    public sealed class InputPointMonitorParameters
    {
        /// <summary>
        /// Point values and flags take no checks. Only the four collections and tooltipString are
        /// guarded, each with ThrowIf.Argument.IsNull.
        /// </summary>
        internal InputPointMonitorParameters(
            [CanBeNull] IGiViewportDraw giViewportDraw,
            [CanBeNull] CadDocumentCookie document,
            bool pointComputed,
            PointHistory history,
            CadPoint3D lastPoint,
            CadPoint3D rawPoint,
            CadPoint3D grippedPoint,
            CadPoint3D cartesianSnappedPoint,
            CadPoint3D osnappedPoint,
            [NotNull] ObjectId[] apertureEntities,
            [NotNull] IReadOnlyList<GsMarker> gsSelectionMark,
            [NotNull] ObjectId[] keyPointEntities,
            [NotNull] IReadOnlyList<GsMarker> keyPointGsSelectionMark,
            CadPoint3D computedPoint,
            [NotNull] string tooltipString)
        {
            ThrowIf.Argument.IsNull(apertureEntities, nameof(apertureEntities));
            ThrowIf.Argument.IsNull(gsSelectionMark, nameof(gsSelectionMark));
            ThrowIf.Argument.IsNull(keyPointEntities, nameof(keyPointEntities));
            ThrowIf.Argument.IsNull(keyPointGsSelectionMark, nameof(keyPointGsSelectionMark));
            ThrowIf.Argument.IsNull(tooltipString, nameof(tooltipString));

            GiViewportDraw = giViewportDraw;
            Document = document;
            PointComputed = pointComputed;
            History = history;
            LastPoint = lastPoint;
            RawPoint = rawPoint;
            GrippedPoint = grippedPoint;
            CartesianSnappedPoint = cartesianSnappedPoint;
            OsnappedPoint = osnappedPoint;
            // Arrays and lists are stored as passed, not copied. The properties therefore return
            // the caller's own instances and reflect any later change made through them.
            ApertureEntities = apertureEntities;
            GsSelectionMark = gsSelectionMark;
            KeyPointEntities = keyPointEntities;
            KeyPointGsSelectionMark = keyPointGsSelectionMark;
            ComputedPoint = computedPoint;
            TooltipString = tooltipString;
        }

        /// <summary>
        /// Null is allowed here and for Document, so readers must check before use.
        /// </summary>
        [CanBeNull]
        public IGiViewportDraw GiViewportDraw { get; }

        [CanBeNull]
        public CadDocumentCookie Document { get; }

        public bool PointComputed { get; }

        public PointHistory History { get; }

        public CadPoint3D LastPoint { get; }

        public CadPoint3D RawPoint { get; }

        public CadPoint3D GrippedPoint { get; }

        public CadPoint3D CartesianSnappedPoint { get; }

        public CadPoint3D OsnappedPoint { get; }

        [NotNull]
        public ObjectId[] ApertureEntities { get; }

        [NotNull]
        public IReadOnlyList<GsMarker> GsSelectionMark { get; }

        [NotNull]
        public ObjectId[] KeyPointEntities { get; }

        [NotNull]
        public IReadOnlyList<GsMarker> KeyPointGsSelectionMark { get; }

        public CadPoint3D ComputedPoint { get; }

        /// <summary>
        /// This is never null after construction, but it may be empty.
        /// </summary>
        [NotNull]
        public string TooltipString { get; }

        /// <summary>
        /// Writes a header line with the class name, then one "Name value" line per property in
        /// constructor order. Collections are joined with single spaces, so an empty one prints its
        /// name followed by a trailing space. A null GiViewportDraw or Document interpolates as an
        /// empty value. For example, KeyPointEntities holding ids a and b prints "KeyPointEntities
        /// a b".
        /// </summary>
        public override string ToString()
            => new StringBuilder(nameof(InputPointMonitorParameters) + Environment.NewLine)
                .AppendLine($"{nameof(GiViewportDraw)} {GiViewportDraw}")
                .AppendLine($"{nameof(Document)} {Document}")
                .AppendLine($"{nameof(PointComputed)} {PointComputed}")
                .AppendLine($"{nameof(History)} {History}")
                .AppendLine($"{nameof(LastPoint)} {LastPoint}")
                .AppendLine($"{nameof(RawPoint)} {RawPoint}")
                .AppendLine($"{nameof(GrippedPoint)} {GrippedPoint}")
                .AppendLine($"{nameof(CartesianSnappedPoint)} {CartesianSnappedPoint}")
                .AppendLine($"{nameof(OsnappedPoint)} {OsnappedPoint}")
                .AppendLine($"{nameof(ApertureEntities)} {string.Join(" ", ApertureEntities)}")
                .AppendLine($"{nameof(GsSelectionMark)} {string.Join(" ", GsSelectionMark)}")
                .AppendLine($"{nameof(KeyPointEntities)} {string.Join(" ", KeyPointEntities)}")
                .AppendLine($"{nameof(KeyPointGsSelectionMark)} {string.Join(" ", KeyPointGsSelectionMark)}")
                .AppendLine($"{nameof(ComputedPoint)} {ComputedPoint}")
                .AppendLine($"{nameof(TooltipString)} {TooltipString}")
                .ToString();
    }
}
