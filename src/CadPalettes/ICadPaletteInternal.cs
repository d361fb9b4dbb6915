/*
 * Extends a palette with a liveness flag and an explicit destroy operation.
 */
namespace Galmeria.CadInterop.CadPalettes
{
    internal interface ICadPaletteInternal : ICadPalette
    {
        bool IsAlive { get; }


        void Destroy();
    }
}
