/*
 * Internal register that attaches an IDbObjectReactor to one specific object; RemoveReactor takes
 * the same non-null object and reactor pair that AddReactor did.
 */
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Reactors.ObjectReactors;
using JetBrains.Annotations;

#nullable enable
namespace Galmeria.CadInterop.Services
{
  [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
  internal interface IDbObjectReactorRegister
  {
    void AddReactor([NotNull] ICadDbObjectReadOnly dbObject, [NotNull] IDbObjectReactor reactor);

    void RemoveReactor([NotNull] ICadDbObjectReadOnly dbObject, [NotNull] IDbObjectReactor reactor);
  }
}
