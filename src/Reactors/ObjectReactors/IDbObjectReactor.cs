/*
 * Public per-object reactor contract covering one object's cancellation, copying, erasure,
 * goodbye, open-for-modify, modification, sub-object and xdata changes, modify undo, unappend and
 * reappend. Every callback except ObjectClosed passes the object as a non-null
 * ICadDbObjectReadOnly.
 */
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;

#nullable enable
namespace Galmeria.CadInterop.Reactors.ObjectReactors
{
  [PublicAPI]
  public interface IDbObjectReactor
  {
    void Cancelled(CadEnvironment cadEnvironment, [NotNull] ICadDbObjectReadOnly dbObject);

    /// <summary>
    /// Copied receives two non-null objects: the source and the new copy.
    /// </summary>
    void Copied(
      CadEnvironment cadEnvironment,
      [NotNull] ICadDbObjectReadOnly dbObject,
      [NotNull] ICadDbObjectReadOnly newObject);

    /// <summary>
    /// As in the database reactor, the erased bool can arrive with either value and must be
    /// checked.
    /// </summary>
    void Erased(CadEnvironment cadEnvironment, [NotNull] ICadDbObjectReadOnly dbObject, bool erased);

    void Goodbye(CadEnvironment cadEnvironment, [NotNull] ICadDbObjectReadOnly dbObject);

    void OpenedForModify(CadEnvironment cadEnvironment, [NotNull] ICadDbObjectReadOnly dbObject);

    void Modified(CadEnvironment cadEnvironment, [NotNull] ICadDbObjectReadOnly dbObject);

    void SubObjModified(CadEnvironment cadEnvironment, [NotNull] ICadDbObjectReadOnly dbObject);

    void ModifyUndone(CadEnvironment cadEnvironment, [NotNull] ICadDbObjectReadOnly dbObject);

    void ModifiedXData(CadEnvironment cadEnvironment, [NotNull] ICadDbObjectReadOnly dbObject);

    void Unappended(CadEnvironment cadEnvironment, [NotNull] ICadDbObjectReadOnly dbObject);

    void Reappended(CadEnvironment cadEnvironment, [NotNull] ICadDbObjectReadOnly dbObject);

    /// <summary>
    /// ObjectClosed gets only an ObjectId value, not an object reference.
    /// </summary>
    void ObjectClosed(CadEnvironment cadEnvironment, ObjectId id);
  }
}
