/*
 * Internal implementation that stores the IMTextCreator passed to its constructor and returns that
 * same instance through a get-only property.
 */
using Galmeria.CadInterop.Objects.Primitives.MText;
using JetBrains.Annotations;


namespace Galmeria.CadInterop.Objects.Primitives
{
    internal sealed class SubWorldDrawController : ISubWorldDrawController
    {
        internal SubWorldDrawController([NotNull] IMTextCreator textCreator)
        {
            // The null check at construction keeps the interface's NotNull promise, because the
            // get-only property cannot be assigned again afterwards.
            Guard.ThrowIf.Argument.IsNull(textCreator);
            this.MTextCreator = textCreator;
        }

        public IMTextCreator MTextCreator { get; }
    }
}
