using Nanosoft.Scaffolding;
using JetBrains.Annotations;


namespace Galmeria.CadInterop.CadPalettes
{
    /// <summary>
    /// Decorator over another palette-set factory that refuses every request once this wrapper has
    /// been disposed.
    /// </summary>
    internal sealed class CadPaletteSetFactory : Disposable, ICadPaletteSetFactory
    {
        [NotNull]
        private readonly ICadPaletteSetFactory _cadPaletteSetFactory;


        internal CadPaletteSetFactory([NotNull] ICadPaletteSetFactory cadPaletteSetFactory)
        {
            Guard.ThrowIf.Argument.IsNull(cadPaletteSetFactory, nameof(cadPaletteSetFactory));
            
            _cadPaletteSetFactory = cadPaletteSetFactory;
        }


        public ICadPaletteSet CreatePaletteSet(string name, CadPaletteSetParameters parameters)
        {
            // Checked before delegating, so a disposed wrapper never reaches the inner factory.
            ThrowIfDisposed();
            
            return _cadPaletteSetFactory.CreatePaletteSet(name, parameters);
        }
    }
}
