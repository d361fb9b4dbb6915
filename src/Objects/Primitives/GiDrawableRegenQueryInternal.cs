using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives
{
    /// <summary>
    /// Plain struct that carries the factory's result across the internal boundary, unlike the
    /// stack-only public wrapper.
    /// </summary>
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal readonly struct GiDrawableRegenQueryInternal
    {
        /// <summary>
        /// Passed by in to avoid copying; the values are still copied into the properties.
        /// </summary>
        internal GiDrawableRegenQueryInternal(
            in GiBaseVectorizerInternal giVectorizer,
            in GsViewPropsDef vpChangesHint)
        {
            GiVectorizer = giVectorizer;
            VpChangesHint = vpChangesHint;
        }

        /// <summary>
        /// Gets internal vectorizers associated with regeneration 
        /// </summary>
        internal GiBaseVectorizerInternal GiVectorizer { get; }

        /// <summary>
        /// Gets result of comparison of active view and view that last called regen_abort.
        /// </summary>
        internal GsViewPropsDef VpChangesHint { get; }
    }
}
