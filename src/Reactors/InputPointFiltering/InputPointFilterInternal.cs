/*
 * Lets at most one input point filter adjust each point the user is entering, and defines the data
 * passed to that filter and returned by it. A filter is installed with SetInputPointFilter and
 * cleared with RemoveInputPointFilter. ProcessInputPoint then wraps each call in a fresh
 * CadEnvironment and hands the filter an InputPointFilterParameters snapshot. When no filter is
 * set, or when CadApplication.OnUnhandledException swallows an exception, the caller gets a fixed
 * default InputPointFilterResult instead of the filter's answer.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Services;
using Nanosoft.Common.Logging;
using Nanosoft.Scaffolding;

namespace Galmeria.CadInterop.Reactors.InputPointFiltering
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal sealed class InputPointFilterInternal : Disposable
    {
        /// <summary>
        /// The single active filter; null means every point gets the default result.
        /// </summary>
        [CanBeNull]
        private IInputPointFilter _inputPointFilter;

        [NotNull]
        private readonly CadEnvironmentInternalProvider _environmentInternalProvider;

        [NotNull]
        private readonly ILogger _logger;

        internal InputPointFilterInternal([NotNull]CadEnvironmentInternalProvider environmentInternalProvider, [NotNull]ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(environmentInternalProvider, nameof(environmentInternalProvider));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _environmentInternalProvider = environmentInternalProvider;
            _logger = logger;
        }

        internal void SetInputPointFilter([NotNull]IInputPointFilter inputPointFilter)
        {
            Guard.ThrowIf.Argument.IsNull(inputPointFilter, nameof(inputPointFilter));
            ThrowIfDisposed();
            // Replacing a filter requires RemoveInputPointFilter first; a second set while a
            // filter is active fails the precondition, even when it is the same instance.
            Guard.ThrowIf.Precondition.Failed(_inputPointFilter == null, "input point filter already set, only one filter can be active at a time");
            _inputPointFilter = inputPointFilter;
        }

        internal void RemoveInputPointFilter()
        {
            ThrowIfDisposed();
            // Clearing is allowed when no filter is set, so repeated removals do not throw.
            _inputPointFilter = null;
        }

        protected override void FreeManagedResources()
        {
            _inputPointFilter = null;
        }

        [NotNull]
	    internal InputPointFilterResult ProcessInputPoint([NotNull]InputPointFilterParameters inputPointFilterParameters)
        {
            Guard.ThrowIf.Argument.IsNull(inputPointFilterParameters, nameof(inputPointFilterParameters));
            ThrowIfDisposed();
	        if (_inputPointFilter == null)
	        {
		        // Default result: ChangedPoint false, NewPoint CadPoint3D.Zero, DisplayOsnapGlyph
		        // true, ChangedTooltipStr false, an empty tooltip and Retry false; both exception
		        // paths return the same values.
		        return new InputPointFilterResult(false, CadPoint3D.Zero, true, false, string.Empty, false);
	        }
            try
            {
	            // A new CadEnvironment is created for every point and disposed as soon as the
	            // filter returns.
	            using (var cadEnvironment = new CadEnvironment(_environmentInternalProvider.CadEnvironment, _logger, true))
		            return ProcessInputPointFilterCallback(inputPointFilterParameters, cadEnvironment);
            }
            catch (Exception ex)
            {
                // Reached for failures in building or disposing the environment, or for a filter
                // exception that the callback rethrew; a handled exception yields the default
                // result instead of propagating.
                if (CadApplication.OnUnhandledException(this, ex))
	                return new InputPointFilterResult(false, CadPoint3D.Zero, true, false, string.Empty, false);
                throw;
            }
        }

	    [NotNull]
	    private InputPointFilterResult ProcessInputPointFilterCallback(
		    [NotNull] InputPointFilterParameters inputPointFilterParameters, CadEnvironment cadEnvironment)
	    {
		    // Asserts the precondition the caller already checked: a filter must be set before it
		    // is invoked.
		    Guard.ThrowIf.Field.IsNull(_inputPointFilter, nameof(_inputPointFilter));
		    try
		    {
			    return _inputPointFilter.ProcessInputPoint(cadEnvironment, inputPointFilterParameters);
		    }
		    catch (Exception ex)
		    {
			    // Swallowing here returns the default result straight to ProcessInputPoint, so the
			    // outer handler only sees exceptions that this one rethrows.
			    if (CadApplication.OnUnhandledException(this, ex))
				    return new InputPointFilterResult(false, CadPoint3D.Zero, true, false, string.Empty, false);
			    throw;
		    }
	    }
    }

    /// <summary>
    /// Read-only snapshot of one input point event handed to the filter; every point and flag is
    /// fixed at construction.
    /// </summary>
    [PublicAPI]
    public sealed class InputPointFilterParameters
    {
	    public InputPointFilterParameters(
            [CanBeNull]IGiViewportDraw giViewportDraw,
            CadDocumentCookie document,
		    bool pointComputed,
		    PointHistory history,
            CadPoint3D lastPoint,
            CadPoint3D rawPoint,
            CadPoint3D grippedPoint,
            CadPoint3D cartesianSnappedPoint,
            CadPoint3D osnappedPoint,
            [NotNull]ObjectId[] apertureEntities,
            [NotNull]IReadOnlyList<GsMarker> gsSelectionMark,
            [NotNull]ObjectId[] keyPointEntities,
            [NotNull]IReadOnlyList<GsMarker> keyPointGsSelectionMark,
            CadPoint3D computedPoint,
            [NotNull]string tooltip)
	    {
            // The four collections and the tooltip must be non-null, while GiViewportDraw may be
            // null and Document is not checked. The arrays and lists are kept by reference, so
            // later changes made through them show through the properties.
            Guard.ThrowIf.Argument.IsNull(apertureEntities, nameof(apertureEntities));
            Guard.ThrowIf.Argument.IsNull(gsSelectionMark, nameof(gsSelectionMark));
            Guard.ThrowIf.Argument.IsNull(keyPointEntities, nameof(keyPointEntities));
            Guard.ThrowIf.Argument.IsNull(keyPointGsSelectionMark, nameof(keyPointGsSelectionMark));
            Guard.ThrowIf.Argument.IsNull(tooltip, nameof(tooltip));
            GiViewportDraw = giViewportDraw;
            Document = document;
		    PointComputed = pointComputed;
		    History = history;
		    LastPoint = lastPoint;
		    RawPoint = rawPoint;
		    GrippedPoint = grippedPoint;
		    CartesianSnappedPoint = cartesianSnappedPoint;
		    OsnappedPoint = osnappedPoint;
            ApertureEntities = apertureEntities;
            GsSelectionMark = gsSelectionMark;
            KeyPointEntities = keyPointEntities;
            KeyPointGsSelectionMark = keyPointGsSelectionMark;
            ComputedPoint = computedPoint;
            TooltipString = tooltip;
	    }

        [CanBeNull] public IGiViewportDraw GiViewportDraw { get; }
        [CanBeNull] public CadDocumentCookie Document { get; }
        public bool PointComputed { get; }
        public PointHistory History { get; }
        public CadPoint3D LastPoint { get; }
        public CadPoint3D RawPoint { get; }
        public CadPoint3D GrippedPoint { get; }
        public CadPoint3D CartesianSnappedPoint { get; }
        public CadPoint3D OsnappedPoint { get; }
        [NotNull] public ObjectId[] ApertureEntities { get; }
        [NotNull] public IReadOnlyList<GsMarker> GsSelectionMark { get; }
        [NotNull] public ObjectId[] KeyPointEntities { get; }
        [NotNull] public IReadOnlyList<GsMarker> KeyPointGsSelectionMark { get; }
        public CadPoint3D ComputedPoint { get; }
        [NotNull] public string TooltipString { get; }

        public override string ToString()
        {
	        // Builds one labelled line per property; the four collections are joined with single
	        // spaces, so an empty one prints as its label followed by a space.
	        return new System.Text.StringBuilder("InputPointFilterParameters" + Environment.NewLine)
		        .AppendLine($"GiViewportDraw {GiViewportDraw}")
		        .AppendLine($"Document {Document}")
		        .AppendLine($"PointComputed {PointComputed}")
		        .AppendLine($"History {History}")
		        .AppendLine($"LastPoint {LastPoint}")
		        .AppendLine($"RawPoint {RawPoint}")
		        .AppendLine($"GrippedPoint {GrippedPoint}")
		        .AppendLine($"CartesianSnappedPoint {CartesianSnappedPoint}")
		        .AppendLine($"OsnappedPoint {OsnappedPoint}")
                .AppendLine($"ApertureEntities " + string.Join(" ", ApertureEntities))
                .AppendLine($"GsSelectionMark " + string.Join(" ", GsSelectionMark))
                .AppendLine($"KeyPointEntities " + string.Join(" ", KeyPointEntities))
                .AppendLine($"KeyPointGsSelectionMark " + string.Join(" ", KeyPointGsSelectionMark))
		        .AppendLine($"ComputedPoint {ComputedPoint}")
		        .AppendLine($"TooltipString " + TooltipString).ToString();
        }
    }

    /// <summary>
    /// The filter's answer, which ProcessInputPoint hands back unchanged when the filter returns
    /// normally. Only the tooltip text is checked; the point and flags are taken as given.
    /// </summary>
    [PublicAPI]
    public sealed class InputPointFilterResult
    {
	    public InputPointFilterResult(
            bool changedPoint,
            CadPoint3D newPoint,
            bool displayOsnapGlyph,
            bool changedTooltipStr,
            [NotNull]string newTooltipString,
            bool retry)
	    {
            Guard.ThrowIf.Argument.IsNull(newTooltipString, nameof(newTooltipString));
            ChangedPoint = changedPoint;
            NewPoint = newPoint;
            DisplayOsnapGlyph = displayOsnapGlyph;
            ChangedTooltipStr = changedTooltipStr;
            NewTooltipString = newTooltipString;
            Retry = retry;
	    }

        public bool ChangedPoint { get; }
        public CadPoint3D NewPoint { get; }
        public bool DisplayOsnapGlyph { get; }
        public bool ChangedTooltipStr { get; }
        [NotNull] public string NewTooltipString { get; }
        public bool Retry { get; }
    }
}
