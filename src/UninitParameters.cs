/*
 * Ref struct that gives an uninit method a new CadEnvironment from the provider. Its internal
 * Dispose disposes that environment when the using scope ends.
 */
using JetBrains.Annotations;

namespace Galmeria.CadInterop
{
    [PublicAPI]
    public readonly ref struct UninitParameters
    {
        internal UninitParameters([NotNull] CadEnvironmentProvider cadEnvironmentProvider)
        {
            CadEnvironment = cadEnvironmentProvider.Provide();
        }

        public CadEnvironment CadEnvironment { get; }

        internal void Dispose()
        {
            CadEnvironment.Dispose();
        }
    }
}
