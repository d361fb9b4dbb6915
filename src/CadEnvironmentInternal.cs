/*
 * Bundles twenty-nine CAD interop services supplied from outside into one immutable holder, plus a
 * CadContextMonitor that it creates itself. The constructor checks every dependency for null
 * before storing any of them, so an instance either holds all twenty-nine or is never created.
 * Each service is then exposed through a get-only internal property with no further logic, and the
 * holder never replaces, wraps or disposes what it was given. CadEnvironmentInternalProvider keeps
 * one instance, and CadEnvironmentProvider passes it to each CadEnvironment it builds.
 */
using JetBrains.Annotations;
using Guard;
using Galmeria.CadInterop.CadPalettes;
using Galmeria.CadInterop.Commands;
using Galmeria.CadInterop.Context;
using Galmeria.CadInterop.CustomOsnapMode;
using Galmeria.CadInterop.EditorContextMenu;
using Galmeria.CadInterop.Jiging;
using Galmeria.CadInterop.Objects.CustomObjects;
using Galmeria.CadInterop.ParametricModeling;
using Galmeria.CadInterop.Reactors.ApplicationReactors;
using Galmeria.CadInterop.Services;

namespace Galmeria.CadInterop
{
    /// <summary>
    /// Internal and sealed, so construction and access are limited to this assembly and any friend
    /// assemblies, and no subclass can add or override members.
    /// </summary>
    internal sealed class CadEnvironmentInternal
    {
        /// <summary>
        /// UsedImplicitly marks the constructor as reached without a direct source call, so
        /// analyzers do not report it as unused. None of the twenty-nine parameters is optional, so
        /// a caller must supply every service.
        /// </summary>
        [UsedImplicitly]
        internal CadEnvironmentInternal(
            [NotNull] IDispatcherCadContextExecutorInternal dispatcherCadContextExecutor,
            [NotNull] IOnIdleCadContextExecutorInternal onIdleCadContextExecutor,
            [NotNull] ICadCommandManager cadCommandManager,
            [NotNull] ICadDbObjectInheritorRegister cadDbObjectInheritorRegister,
            [NotNull] IContextMenuFactory contextMenuFactory,
            [NotNull] IDocManager docManager,
            [NotNull] IEditorUIContextMenuManager editorUIContextMenuManager,
            [NotNull] IInputManager inputManager,
            [NotNull] ICadWindowManager cadWindowManager,
            [NotNull] IOpenCadObjectService openCadObjectService,
            [NotNull] IEditorReactorRegistrator editorReactorRegistrator,
            [NotNull] IDocManagerReactorRegistrator docManagerReactorRegistrator,
            [NotNull] IJigFactory jigFactory,
            [NotNull] ICadPaletteManager cadPaletteManager,
            [NotNull] ICustomOsnapManager customOsnapManager,
            [NotNull] ICustomOsnapActivator customOsnapActivator,
            [NotNull] IViewReactorManager viewReactorManager,
            [NotNull] ICurrentDocumentSwitcher currentDocumentSwitcher,
            [NotNull] IDbObjectDeserializationReactorManager deserializationReactorManager,
            [NotNull] ICadDatabaseProviderInternal cadDatabaseProvider,
            [NotNull] IDbObjectReactorRegister dbObjectReactorRegister,
            [NotNull] ICadCommandLineManager cadCommandLineManager,
            [NotNull] IQuitReactorRegistrator quitReactorRegistrator,
            [NotNull] IEntityToMeshConverter entityToMeshConverter,
            [NotNull] IProtectionManager protectionManager,
            [NotNull] IEnvironmentVariablesManager environmentVariablesManager,
            [NotNull] IMc3DPartsManipulator mc3DPartsManipulator,
            [NotNull] IMcFlattenService mcFlattenService,
            [NotNull] IOnIdleReactorRegistrator onIdleReactorRegistrator
        )
        {
            // Every null check runs before any assignment, and the first null argument throws from
            // Guard with that parameter's name. For example, a null jigFactory fails only after
            // the twelve checks above it pass, and no property has been set by then.
            Guard.ThrowIf.Argument.IsNull(dispatcherCadContextExecutor, nameof(dispatcherCadContextExecutor));
            Guard.ThrowIf.Argument.IsNull(onIdleCadContextExecutor, nameof(onIdleCadContextExecutor));
            Guard.ThrowIf.Argument.IsNull(cadCommandManager, nameof(cadCommandManager));
            Guard.ThrowIf.Argument.IsNull(cadDbObjectInheritorRegister, nameof(cadDbObjectInheritorRegister));
            Guard.ThrowIf.Argument.IsNull(contextMenuFactory, nameof(contextMenuFactory));
            Guard.ThrowIf.Argument.IsNull(docManager, nameof(docManager));
            Guard.ThrowIf.Argument.IsNull(editorUIContextMenuManager, nameof(editorUIContextMenuManager));
            Guard.ThrowIf.Argument.IsNull(inputManager, nameof(inputManager));
            Guard.ThrowIf.Argument.IsNull(cadWindowManager, nameof(cadWindowManager));
            Guard.ThrowIf.Argument.IsNull(openCadObjectService, nameof(openCadObjectService));
            Guard.ThrowIf.Argument.IsNull(editorReactorRegistrator, nameof(editorReactorRegistrator));
            Guard.ThrowIf.Argument.IsNull(docManagerReactorRegistrator, nameof(docManagerReactorRegistrator));
            Guard.ThrowIf.Argument.IsNull(jigFactory, nameof(jigFactory));
            Guard.ThrowIf.Argument.IsNull(cadPaletteManager, nameof(cadPaletteManager));
            Guard.ThrowIf.Argument.IsNull(customOsnapManager, nameof(customOsnapManager));
            Guard.ThrowIf.Argument.IsNull(customOsnapActivator, nameof(customOsnapActivator));
            Guard.ThrowIf.Argument.IsNull(viewReactorManager, nameof(viewReactorManager));
            Guard.ThrowIf.Argument.IsNull(currentDocumentSwitcher, nameof(currentDocumentSwitcher));
            Guard.ThrowIf.Argument.IsNull(deserializationReactorManager, nameof(deserializationReactorManager));
            Guard.ThrowIf.Argument.IsNull(cadDatabaseProvider, nameof(cadDatabaseProvider));
            Guard.ThrowIf.Argument.IsNull(dbObjectReactorRegister, nameof(dbObjectReactorRegister));
            Guard.ThrowIf.Argument.IsNull(cadCommandLineManager, nameof(cadCommandLineManager));
            Guard.ThrowIf.Argument.IsNull(quitReactorRegistrator, nameof(quitReactorRegistrator));
            Guard.ThrowIf.Argument.IsNull(entityToMeshConverter, nameof(entityToMeshConverter));
            Guard.ThrowIf.Argument.IsNull(protectionManager, nameof(protectionManager));
            Guard.ThrowIf.Argument.IsNull(environmentVariablesManager, nameof(environmentVariablesManager));
            Guard.ThrowIf.Argument.IsNull(mc3DPartsManipulator, nameof(mc3DPartsManipulator));
            Guard.ThrowIf.Argument.IsNull(mcFlattenService, nameof(mcFlattenService));
            // There is one check per parameter. Adding a service needs a new parameter, check,
            // assignment and property together, or the new property is left null despite its
            // NotNull annotation.
            Guard.ThrowIf.Argument.IsNull(onIdleReactorRegistrator, nameof(onIdleReactorRegistrator));

            // The assignments do not follow parameter order, since CadDatabaseProvider is stored
            // first. This has no effect, because each line only stores a reference and none reads
            // another property.
            CadDatabaseProvider = cadDatabaseProvider;
            DispatcherCadContextExecutor = dispatcherCadContextExecutor;
            OnIdleCadContextExecutor = onIdleCadContextExecutor;
            CadCommandManager = cadCommandManager;
            CadDbObjectInheritorRegister = cadDbObjectInheritorRegister;
            ContextMenuFactory = contextMenuFactory;
            DocManager = docManager;
            EditorUIContextMenuManager = editorUIContextMenuManager;
            InputManager = inputManager;
            CadWindowManager = cadWindowManager;
            OpenCadObjectService = openCadObjectService;
            EditorReactorRegistrator = editorReactorRegistrator;
            DocManagerReactorRegistrator = docManagerReactorRegistrator;
            JigFactory = jigFactory;
            CadPaletteManager = cadPaletteManager;
            CustomOsnapManager = customOsnapManager;
            CustomOsnapActivator = customOsnapActivator;
            ViewReactorManager = viewReactorManager;
            CurrentDocumentSwitcher = currentDocumentSwitcher;
            // The parameter deserializationReactorManager is stored under the longer property name
            // DbObjectDeserializationReactorManager, so a rename on either side must keep this
            // pairing.
            DbObjectDeserializationReactorManager = deserializationReactorManager;
            DbObjectReactorRegister = dbObjectReactorRegister;
            CadCommandLineManager = cadCommandLineManager;
            QuitReactorRegistrator = quitReactorRegistrator;
            EntityToMeshConverter = entityToMeshConverter;
            ProtectionManager = protectionManager;
            EnvironmentVariablesManager = environmentVariablesManager;
            Mc3DPartsManipulator = mc3DPartsManipulator;
            McFlattenService = mcFlattenService;
            // After this line each property holds the same reference that was passed in, with no
            // wrapper around it.
            OnIdleReactorRegistrator = onIdleReactorRegistrator;
        }

        /// <summary>
        /// Every service property is get-only and set once in the constructor, so the bundle cannot
        /// change after construction. NotNull here is only an annotation; the guarantee itself
        /// comes from the Guard checks.
        /// </summary>
        [UsedImplicitly, NotNull]
        internal IDispatcherCadContextExecutorInternal DispatcherCadContextExecutor { get; }

        [UsedImplicitly, NotNull]
        internal IOnIdleCadContextExecutorInternal OnIdleCadContextExecutor { get; }

        [NotNull]
        internal ICadCommandManager CadCommandManager { get; }

        [NotNull]
        internal ICadDbObjectInheritorRegister CadDbObjectInheritorRegister { get; }

        [NotNull]
        internal IContextMenuFactory ContextMenuFactory { get; }

        [NotNull]
        internal IDocManager DocManager { get; }

        [NotNull]
        internal IEditorUIContextMenuManager EditorUIContextMenuManager { get; }

        [NotNull]
        internal IInputManager InputManager { get; }

        /// <summary>
        /// UsedImplicitly on this and a few other properties tells analyzers they are read without
        /// direct source references, so an empty find-usages result is not enough reason to delete
        /// them.
        /// </summary>
        [UsedImplicitly, NotNull]
        internal ICadWindowManager CadWindowManager { get; }

        [NotNull]
        internal IOpenCadObjectService OpenCadObjectService { get; }

        [NotNull]
        internal IEditorReactorRegistrator EditorReactorRegistrator { get; }

        [NotNull]
        internal IDocManagerReactorRegistrator DocManagerReactorRegistrator { get; }

        [NotNull]
        internal IJigFactory JigFactory { get; }

        [NotNull]
        internal ICustomOsnapManager CustomOsnapManager { get; }

        [NotNull]
        internal ICadPaletteManager CadPaletteManager { get; }

        [NotNull]
        internal ICustomOsnapActivator CustomOsnapActivator { get; }

        [NotNull]
        internal IViewReactorManager ViewReactorManager { get; }

        [NotNull]
        internal ICurrentDocumentSwitcher CurrentDocumentSwitcher { get; }

        [NotNull]
        internal IDbObjectDeserializationReactorManager DbObjectDeserializationReactorManager { get; }

        /// <summary>
        /// Database access is exposed through the internal interface ICadDatabaseProviderInternal,
        /// the same kind of internal typing used for the two executors above.
        /// </summary>
        [NotNull]
        internal ICadDatabaseProviderInternal CadDatabaseProvider { get; }

        [NotNull]
        internal IDbObjectReactorRegister DbObjectReactorRegister { get; }

        [UsedImplicitly, NotNull]
        internal ICadCommandLineManager CadCommandLineManager { get; }
        
        [UsedImplicitly, NotNull]
        internal IQuitReactorRegistrator QuitReactorRegistrator { get; }

        [NotNull]
        internal IEntityToMeshConverter EntityToMeshConverter { get; }

        [NotNull]
        internal IProtectionManager ProtectionManager { get; }

        [NotNull]
        internal IEnvironmentVariablesManager EnvironmentVariablesManager { get; }

        [NotNull]
        internal IMc3DPartsManipulator Mc3DPartsManipulator { get; }

        [NotNull]
        internal IMcFlattenService McFlattenService { get; }

        [NotNull]
        internal IOnIdleReactorRegistrator OnIdleReactorRegistrator { get; }

        /// <summary>
        /// Unlike the other properties, this one is not injected. Each CadEnvironmentInternal
        /// creates its own CadContextMonitor with the parameterless constructor, so two instances
        /// never share a monitor through this property.
        /// </summary>
        [NotNull]
        internal CadContextMonitor CadContextMonitor { get; } = new();
    }
}
