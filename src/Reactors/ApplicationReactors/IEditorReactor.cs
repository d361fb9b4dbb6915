using System;
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Reactors.ApplicationReactors;

/// <summary>Reactor for editor events.</summary>
[PublicAPI]
public interface IEditorReactor : IApplicationReactor
{
    /// <summary>Called when a command is about to start.</summary>
    void CommandWillStart(CadEnvironment cadEnvironment, [NotNull] String interName);

    /// <summary>Called when a command has ended.</summary>
    void CommandEnded(CadEnvironment cadEnvironment, [NotNull] String interName);

    /// <summary>Called when a command has been canceled.</summary>
    void CommandCanceled(CadEnvironment cadEnvironment, [NotNull] String interName);

    /// <summary>Called when a command has failed.</summary>
    void CommandFailed(CadEnvironment cadEnvironment, [NotNull] String interName);

    /// <summary>Called when a drawing file has been opened.</summary>
    void EndDwgOpen(CadEnvironment cadEnvironment, [NotNull] String filename, [NotNull] CadDatabaseCookie database);

    /// <summary>Called when a database is about to be destroyed.</summary>
    void DatabaseToBeDestroyed(CadEnvironment cadEnvironment, [NotNull] CadDatabaseCookie database);

    /// <summary>Called when a database has been constructed.</summary>
    void DatabaseConstructed(CadEnvironment cadEnvironment, [NotNull] CadDatabaseCookie database);

    /// <summary>Called when a database has been saved.</summary>
    void SaveComplete(CadEnvironment cadEnvironment, [NotNull] CadDatabaseCookie database, [NotNull] String actualName,
        Boolean isAutoSave);

    /// <summary>Called when the application begins to quit.</summary>
    void BeginQuit(CadEnvironment cadEnvironment);

    /// <summary>Called when the initial drawing file has been opened.</summary>
    void InitialDwgFileOpenComplete(CadEnvironment cadEnvironment, [NotNull] CadDatabaseCookie database);

    /// <summary>Called when a database is about to be saved.</summary>
    void BeginSave(CadEnvironment cadEnvironment, [NotNull] CadDatabaseCookie database, [CanBeNull] String intendedName,
        Boolean isAutoSave);

    /// <summary>Called when a deep clone operation begins.</summary>
    void BeginDeepClone(CadEnvironment cadEnvironment, [NotNull] CadDatabaseCookie databaseTo, [NotNull] DbIdMappingCookie idMapping);

    /// <summary>Called when a deep clone operation is aborted.</summary>
    void AbortDeepClone(CadEnvironment cadEnvironment, [NotNull] DbIdMappingCookie idMapping);

    /// <summary>Called when a deep clone operation ends.</summary>
    void EndDeepClone(CadEnvironment cadEnvironment, [NotNull] DbIdMappingCookie idMapping);
}
