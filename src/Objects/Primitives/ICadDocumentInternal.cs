/*
 * Exposes a document's input point manager only to code inside this assembly.
 */
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Objects.Primitives
{
    internal interface ICadDocumentInternal : ICadDocument
    {
        [NotNull]
        IInputPointManager InputPointManager { get; }
    }
}
