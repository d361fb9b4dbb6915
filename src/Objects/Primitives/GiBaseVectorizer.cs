/*
 * Public stack-only counterpart of the internal vectorizer, exposing its viewport through a public
 * wrapper.
 */
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public readonly ref struct GiBaseVectorizer
    {
        internal GiBaseVectorizer(GiBaseVectorizerInternal vectorizer)
        {
            // Wrapped once here, so the property needs no further conversion.
            GiViewport = new GiViewport(vectorizer.GiViewport);
        }

        /// <summary>
        /// Gets viewport associated with given regeneration 
        /// </summary>
        public GiViewport GiViewport { get; }
    }
}
