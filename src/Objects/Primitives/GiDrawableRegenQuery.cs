using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public readonly ref struct GiDrawableRegenQuery
    {
        internal GiDrawableRegenQuery(
            [NotNull] IGiDrawableRegenQueryFactory drawableRegenQueryFactory,
            nint nativeQueryPtr)
        {
            // Both checks run before the factory is called, so a null factory or zero pointer
            // never reaches native code.
            Guard.ThrowIf.Argument.IsNull(drawableRegenQueryFactory);
            Guard.ThrowIf.Argument.IsIntPtrZero(nativeQueryPtr);

            // The native query is read once here; the public struct copies what it needs and keeps
            // no pointer.
            var query = drawableRegenQueryFactory.Create(nativeQueryPtr);

            GiVectorizer = new GiBaseVectorizer(query.GiVectorizer);
            VpChangesHint = query.VpChangesHint;
        }

        /// <summary>
        /// Gets vectorizer associated with regeneration 
        /// </summary>
        public GiBaseVectorizer GiVectorizer { get; }

        /// <summary>
        /// Gets result of comparison of active view and view that last called regen_abort.
        /// </summary>
        public GsViewPropsDef VpChangesHint { get; }
    }
}
