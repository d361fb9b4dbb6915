/*
 * Declares the start and stop operations for pumping the context action queue.
 */
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Context
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    internal interface ICadContextExecutorManager
    {
        void RunQueuePumping();
        void StopQueuePumping();
    }
}
