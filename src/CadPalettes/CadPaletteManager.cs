/*
 * Wraps another palette manager and forwards palette set creation to it, but first checks whether
 * this manager has been disposed.
 */
using Nanosoft.Scaffolding;
using JetBrains.Annotations;


namespace Galmeria.CadInterop.CadPalettes
{
    [PublicAPI]
    public sealed class CadPaletteManager : Disposable, ICadPaletteManager
    {
        [NotNull]
        private readonly ICadPaletteManager _cadPaletteSetFactory;


        internal CadPaletteManager([NotNull] ICadPaletteManager cadPaletteSetFactory)
        {
            // Rejecting null here keeps the forwarding call in CreatePaletteSet from dereferencing
            // null.
            Guard.ThrowIf.Argument.IsNull(cadPaletteSetFactory, nameof(cadPaletteSetFactory));
            
            _cadPaletteSetFactory = cadPaletteSetFactory;
        }


        public ICadPaletteSet CreatePaletteSet(string name, CadPaletteSetParameters parameters)
        {
            // The disposal check runs before anything reaches the wrapped manager.
            ThrowIfDisposed();
            
            return _cadPaletteSetFactory.CreatePaletteSet(name, parameters);
        }
    }
}
