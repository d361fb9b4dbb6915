/*
 * Public callback contract for database-level events: objects being appended, unappended,
 * reappended, opened for modify, modified and erased, header system variables before and after a
 * change, proxy resurrection, and the database's goodbye. Every callback receives the
 * CadEnvironment and a non-null CadDatabaseReadonlyCookie. The object callbacks also pass the
 * object typed as ICadDbObjectReadOnly.
 */
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;

#nullable enable
namespace Galmeria.CadInterop.Reactors.DatabaseReactors
{
  [PublicAPI]
  public interface IDatabaseReactor
  {
    void ObjectAppended(
      CadEnvironment cadEnvironment,
      [NotNull] CadDatabaseReadonlyCookie database,
      [NotNull] ICadDbObjectReadOnly dbObject);

    void ObjectUnAppended(
      CadEnvironment cadEnvironment,
      [NotNull] CadDatabaseReadonlyCookie database,
      [NotNull] ICadDbObjectReadOnly dbObject);

    void ObjectReAppended(
      CadEnvironment cadEnvironment,
      [NotNull] CadDatabaseReadonlyCookie database,
      [NotNull] ICadDbObjectReadOnly dbObject);

    void ObjectOpenedForModify(
      CadEnvironment cadEnvironment,
      [NotNull] CadDatabaseReadonlyCookie database,
      [NotNull] ICadDbObjectReadOnly dbObject);

    void ObjectModified(
      CadEnvironment cadEnvironment,
      [NotNull] CadDatabaseReadonlyCookie database,
      [NotNull] ICadDbObjectReadOnly dbObject);

    /// <summary>
    /// ObjectErased is the only object callback with an extra bool, erased, so one handler can
    /// receive either value and must read it.
    /// </summary>
    void ObjectErased(
      CadEnvironment cadEnvironment,
      [NotNull] CadDatabaseReadonlyCookie database,
      [NotNull] ICadDbObjectReadOnly dbObject,
      bool erased);

    /// <summary>
    /// The header variable is identified only by its non-null name string, and HeaderSysVarChanged
    /// below has the same signature.
    /// </summary>
    void HeaderSysVarWillChange(
      CadEnvironment cadEnvironment,
      [NotNull] CadDatabaseReadonlyCookie database,
      [NotNull] string name);

    void HeaderSysVarChanged(
      CadEnvironment cadEnvironment,
      [NotNull] CadDatabaseReadonlyCookie database,
      [NotNull] string name);

    /// <summary>
    /// Alongside the application name comes an ObjectId array; NotNull rules out null but not an
    /// empty array.
    /// </summary>
    void ProxyResurrectionCompleted(
      CadEnvironment cadEnvironment,
      [NotNull] CadDatabaseReadonlyCookie database,
      [NotNull] string appName,
      [NotNull] ObjectId[] ids);

    /// <summary>
    /// Goodbye passes no object, only the environment and the database cookie.
    /// </summary>
    void Goodbye(CadEnvironment cadEnvironment, [NotNull] CadDatabaseReadonlyCookie database);
  }
}
