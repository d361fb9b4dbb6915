/*
 * Public root interface that gathers the CAD integration services behind get-only properties, each
 * annotated NotNull, so callers can use any of them without null checks. The services cover
 * commands, documents, input, context menus, jigs, palettes, object snaps, reactor and listener
 * registration, mesh conversion, protection and environment variables. Beside the properties it
 * declares one event for exceptions that escape processing.
 */
using Galmeria.CadInterop.CadPalettes;
using Galmeria.CadInterop.Commands;
using Galmeria.CadInterop.CustomOsnapMode;
using Galmeria.CadInterop.EditorContextMenu;
using Galmeria.CadInterop.Jiging;
using Galmeria.CadInterop.Objects.CustomObjects;
using Galmeria.CadInterop.ParametricModeling;
using Galmeria.CadInterop.Reactors.ApplicationReactors;
using Galmeria.CadInterop.Services;
using JetBrains.Annotations;

namespace Galmeria.CadInterop
{
    [PublicAPI]
    public interface ICadEnvironment
    {
        [NotNull]
        ICadCommandManager CadCommandManager { get; }

        [NotNull]
        ICadDbObjectInheritorRegister CadDbObjectInheritorRegister { get; }

        [NotNull]
        IContextMenuFactory ContextMenuFactory { get; }

        [NotNull]
        IDocManager DocManager { get; }

        [NotNull]
        IDocumentCloser DocumentCloser { get; }

        [NotNull]
        IEditorUIContextMenuManager EditorUIContextMenuManager { get; }

        [NotNull]
        IInputManager InputManager { get; }

        [NotNull]
        IOpenCadObjectService OpenCadObjectService { get; }

        /// <summary>
        /// Событие "Произошло неперехваченное исключение в процессе работы системы".
        /// </summary>
        [NotNull]
        event CadUnhandledExceptionEventHandler UnhandledException;

        /// <summary>
        /// Editor reactors and document-manager reactors each get their own registrator, separate
        /// from the per-document and per-database registers further down.
        /// </summary>
        [NotNull]
        IEditorReactorRegistrator EditorReactorRegistrator { get; }

        [NotNull]
        IDocManagerReactorRegistrator DocManagerReactorRegistrator { get; }

        [NotNull]
        IJigFactory JigFactory { get; }

        [NotNull]
        ICadPaletteManager CadPaletteManager { get; }

        [NotNull]
        ICustomOsnapManager CustomOsnapManager { get; }

        [NotNull]
        ICustomOsnapActivator CustomOsnapActivator { get; }

        [NotNull]
        IViewReactorManager ViewReactorManager { get; }

        [NotNull]
        ICurrentDocumentSwitcher CurrentDocumentSwitcher { get; }

        [NotNull]
        IDbObjectDeserializationReactorManager DbObjectDeserializationReactorManager { get; }

        /// <summary>
        /// Resolves either a database id or an object id to a database cookie, and succeeds only
        /// when a non-null cookie comes back.
        /// </summary>
        [NotNull]
        ICadDatabaseProvider CadDatabaseProvider { get; }

        /// <summary>
        /// The input-context, point-monitor and selection-set registers below take a document
        /// cookie plus the listener, and the database register takes a database cookie plus the
        /// reactor. The point-filter register is different: it sets the filter per document and
        /// removes it by document alone.
        /// </summary>
        [NotNull]
        IInputContextReactorRegister InputContextReactorRegister { get; }

        [NotNull]
        IInputPointMonitorRegister InputPointMonitorRegister { get; }

        [NotNull]
        IInputPointFilterRegister InputPointFilterRegister { get; }

        [NotNull]
        ISelectionSetReactorRegister SelectionSetReactorRegister { get; }

        [NotNull]
        IDbObjectReactorRegister DbObjectReactorRegister { get; }

        [NotNull]
        IDatabaseReactorRegister DatabaseReactorRegister { get; }

        [NotNull]
        IQuitReactorRegistrator QuitReactorRegistrator { get; }

        [NotNull]
        IEntityToMeshConverter EntityToMeshConverter { get; }

        [NotNull]
        IProtectionManager ProtectionManager { get; }

        [NotNull]
        IEnvironmentVariablesManager EnvironmentVariablesManager { get; }

        [NotNull]
        IMc3DPartsManipulator Mc3DPartsManipulator { get; }

        [NotNull]
        IMcFlattenService McFlattenService { get; }

        [NotNull]
        IOnIdleReactorRegistrator OnIdleReactorRegistrator { get; }
    }
}
