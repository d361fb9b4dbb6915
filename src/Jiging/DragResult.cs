/*
 * Pairs the status of one drag with an optional keyword; a default instance has the default status
 * and no keyword.
 */
using Nanosoft.Common.CodeConventions.Attributes;
using Galmeria.CadInterop.Objects.Primitives;

// ReSharper disable once CheckNamespace
namespace Galmeria.CadInterop.Jiging
{
    [PublicAPI]
    public struct DragResult
    {
        public DragResult(
            DragStatus dragStatus,
            [CanBeNull] PromptKeyword? promptKeyword = null)
        {
            DragStatus = dragStatus;
            PromptKeyword = promptKeyword;
        }

        public DragStatus DragStatus { get; }
        [CanBeNull] 
        public PromptKeyword? PromptKeyword { get; }
    }
}
