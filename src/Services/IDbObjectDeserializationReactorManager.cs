/*
 * Internal add and remove registry for public IDbObjectDeserializationReactor instances; each
 * method requires a non-null reactor, and UsedImplicitly keeps the analyzer from flagging the
 * interface.
 */
using Galmeria.CadInterop.Reactors.ObjectReactors;
using JetBrains.Annotations;

#nullable enable
namespace Galmeria.CadInterop.Services
{
  [UsedImplicitly]
  internal interface IDbObjectDeserializationReactorManager
  {
    void AddDeserializationReactor([NotNull] IDbObjectDeserializationReactor deserializationReactor);

    void RemoveDeserializationReactor([NotNull] IDbObjectDeserializationReactor deserializationReactor);
  }
}
