/*
 * Internal value carrying a regeneration's viewport interface, from which the public
 * GiBaseVectorizer builds its wrapped viewport.
 */
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal readonly struct GiBaseVectorizerInternal
    {
        internal GiBaseVectorizerInternal([NotNull] IGiViewport viewport)
        {
            // Rejecting null here keeps the NotNull promise of GiViewport.
            Guard.ThrowIf.Argument.IsNull(viewport);
            GiViewport = viewport;
        }

        /// <summary>
        /// Gets viewport associated with given regeneration 
        /// </summary>
        [NotNull]
        public IGiViewport GiViewport { get; }
    }
}
