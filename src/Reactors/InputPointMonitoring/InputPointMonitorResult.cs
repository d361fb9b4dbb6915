/*
 * Holds one monitor's answer: whether to add text to the tooltip, and the text itself, which must
 * not be null. InputPointMonitorInternal appends the text only when the flag is true, and it also
 * uses this type for the combined result.
 */
using JetBrains.Annotations;
using Guard;

namespace Galmeria.CadInterop.Reactors.InputPointMonitoring
{
    [PublicAPI]
    public sealed class InputPointMonitorResult
    {
        public InputPointMonitorResult(
            bool appendToTooltipString,
            [NotNull] string additionalTooltipString)
        {
            ThrowIf.Argument.IsNull(additionalTooltipString, nameof(additionalTooltipString));

            AppendToTooltipString = appendToTooltipString;
            AdditionalTooltipString = additionalTooltipString;
        }

        public bool AppendToTooltipString { get; }

        [NotNull]
        public string AdditionalTooltipString { get; }
    }
}
