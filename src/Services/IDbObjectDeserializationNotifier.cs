/*
 * Internal notifier with NotifyDeserialized overloads for CadDbObjectBase and CadDbEntityBase,
 * matching the public deserialization reactor's two callbacks.
 */
using Galmeria.CadInterop.Objects.CustomObjects;
using JetBrains.Annotations;

#nullable enable
namespace Galmeria.CadInterop.Services
{
  internal interface IDbObjectDeserializationNotifier
  {
    void NotifyDeserialized([NotNull] CadDbObjectBase cadDbObjectBase);

    void NotifyDeserialized([NotNull] CadDbEntityBase cadDbEntityBase);
  }
}
