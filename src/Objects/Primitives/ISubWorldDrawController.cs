/*
 * Public contract exposing a single IMTextCreator property, annotated so that callers can rely on
 * it never returning null.
 */
using Galmeria.CadInterop.Objects.Primitives.MText;
using JetBrains.Annotations;


namespace Galmeria.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public interface ISubWorldDrawController
    {
        [NotNull]
        IMTextCreator MTextCreator { get; }
    }
}
