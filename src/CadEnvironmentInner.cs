/*
 * Exposes CAD-side services through ICadEnvironment. Each service is a wrapper built on its first
 * read, usually around the matching object from a CadEnvironmentInternal, and is then cached in a
 * field. Four registers (input context, input point monitor, selection set, database) are built
 * with no inner object. The isCadContext flag is passed to the DocManager and InputManager
 * wrappers, and the logger only to OpenCadObjectService. Every accessor calls ThrowIfDisposed
 * first, and the FreeUnmanagedResources override disposes only the wrappers that were actually
 * created.
 */
using Galmeria.CadInterop.Commands;
using Galmeria.CadInterop.CadPalettes;
using Galmeria.CadInterop.CustomOsnapMode;
using Galmeria.CadInterop.EditorContextMenu;
using Galmeria.CadInterop.Jiging;
using Galmeria.CadInterop.Objects.CustomObjects;
using Galmeria.CadInterop.Reactors.ApplicationReactors;
using Galmeria.CadInterop.Services;
using Guard;
using Nanosoft.Common.Logging;
using Nanosoft.Scaffolding;
using JetBrains.Annotations;

namespace Galmeria.CadInterop
{
    /// <inheritdoc cref="ICadEnvironment"/>
    internal sealed class CadEnvironmentInner : Disposable, ICadEnvironment
    {
        /// <summary>
        /// Source of the inner objects that most wrappers are built around. It is read only when a
        /// property creates its wrapper, so a member of it is not touched until the matching
        /// property is first read. The constructor rejects a null value, which guarantees these
        /// reads can run.
        /// </summary>
        [NotNull]
        private readonly CadEnvironmentInternal _environment;
        /// <summary>
        /// Kept only to hand to OpenCadObjectService when that wrapper is created. It is not
        /// null-checked in the constructor, so a null logger would reach that service on its first
        /// access.
        /// </summary>
        [NotNull]
        private readonly ILogger _logger;
        /// <summary>
        /// Forwarded only to DocManager and InputManager. The constructor defaults it to true, so
        /// callers that omit the argument get the CAD-context behaviour of those two wrappers.
        /// </summary>
        private readonly bool _isCadContext;
        /// <summary>
        /// Lazy cache fields. Each one stays null until its property is first read and then holds
        /// that single instance for the life of this object. A null field therefore means the
        /// service was never created, and FreeUnmanagedResources skips it.
        /// </summary>
        [CanBeNull]
        private CadCommandManager? _cadCommandManager;
        [CanBeNull]
        private CadDbObjectInheritorRegister? _cadDbObjectInheritorRegister;
        [CanBeNull]
        private ContextMenuFactory? _contextMenuFactory;
        [CanBeNull]
        private DocManager? _docManager;
        [CanBeNull]
        private EditorUIContextMenuManager? _editorUIContextMenuManager;
        [CanBeNull]
        private InputManager? _inputManager;
        [CanBeNull]
        private OpenCadObjectService? _openCadObjectService;
        [CanBeNull]
        private EditorReactorRegistrator? _editorReactorRegistrator;
        [CanBeNull]
        private DocManagerReactorRegistrator? _docManagerReactorRegistrator;
        [CanBeNull]
        private JigFactory? _jigFactory;
        [CanBeNull]
        private CadPaletteManager? _cadPaletteManager;
        [CanBeNull]
        private CustomOsnapManager? _customOsnapManager;
        [CanBeNull]
        private CustomOsnapActivator? _customOsnapActivator;
        [CanBeNull]
        private ViewReactorManager? _viewReactorManager;
        [CanBeNull]
        private ViewInvalidator? _viewInvalidator;
        [CanBeNull]
        private CurrentDocumentSwitcher? _currentDocumentSwitcher;
        [CanBeNull]
        private DbObjectDeserializationReactorManager? _dbObjectDeserializationReactorManager;
        [CanBeNull]
        private CadDatabaseProvider? _cadDatabaseProvider;
        [CanBeNull]
        private InputContextReactorRegister? _inputContextReactorRegister;
        [CanBeNull]
        private InputPointMonitorRegister? _inputPointMonitorRegister;
        [CanBeNull]
        private SelectionSetReactorRegister? _selectionSetReactorRegister;
        [CanBeNull]
        private DbObjectReactorRegister? _dbObjectReactorRegister;
        [CanBeNull]
        private DatabaseReactorRegister? _databaseReactorRegister;
        [CanBeNull]
        private QuitReactorRegistrator? _quitReactorRegistrator;
        [CanBeNull]
        private EntityToMeshConverter? _entityToMeshConverter;
        [CanBeNull]
        private ProtectionManager? _protectionManager;
        [CanBeNull]
        private EnvironmentVariablesManager? _environmentVariablesManager;


        /// <summary>
        /// Only environment is validated here, and it must be checked before the fields are
        /// assigned. No service is created at construction; all of them wait for their first
        /// property read.
        /// </summary>
        internal CadEnvironmentInner(
            [NotNull] CadEnvironmentInternal environment,
            [NotNull] ILogger logger,
            bool isCadContext = true)
        {
            // Throws at once for a null environment, instead of letting a later lazy getter fail
            // when it dereferences _environment.
            Guard.ThrowIf.Argument.IsNull(environment, nameof(environment));

            _environment = environment;
            _logger = logger;
            _isCadContext = isCadContext;
        }

        /// <summary>
        /// Holds no handler list of its own. Each add and remove goes straight to the static
        /// CadApplication.UnhandledException, and both throw once this object is disposed.
        /// Disposing this object does not remove handlers that were added earlier.
        /// </summary>
        public event CadUnhandledExceptionEventHandler UnhandledException
        {
            add
            {
                ThrowIfDisposed();
                CadApplication.UnhandledException += value;
            }
            remove
            {
                ThrowIfDisposed();
                CadApplication.UnhandledException -= value;
            }
        }

        /// <summary>
        /// This getter shows the pattern shared by every property below. ThrowIfDisposed runs
        /// first, so a disposed environment cannot return even an already-cached wrapper. Then the
        /// `??` returns the cached field, or assigns and returns a new wrapper built from the
        /// matching _environment member. For example, the first read stores the new
        /// CadCommandManager in _cadCommandManager, and the second read returns that same reference
        /// without constructing again.
        /// </summary>
        public ICadCommandManager CadCommandManager
        {
            get
            {
                ThrowIfDisposed();
                return _cadCommandManager ?? (_cadCommandManager = new CadCommandManager(_environment.CadCommandManager));
            }
        }

        public ICadDbObjectInheritorRegister CadDbObjectInheritorRegister
        {
            get
            {
                ThrowIfDisposed();
                return _cadDbObjectInheritorRegister ??
                       (_cadDbObjectInheritorRegister =
                           new CadDbObjectInheritorRegister(_environment.CadDbObjectInheritorRegister));
            }
        }

        public IContextMenuFactory ContextMenuFactory
        {
            get
            {
                ThrowIfDisposed();
                return _contextMenuFactory ?? (_contextMenuFactory = new ContextMenuFactory(_environment.ContextMenuFactory));
            }
        }

        public IDocManager DocManager
        {
            get
            {
                ThrowIfDisposed();
                // Besides the inner DocManager, the wrapper receives _isCadContext. This is one of
                // the two services whose construction depends on that flag.
                return _docManager ?? (_docManager = new DocManager(_environment.DocManager, _isCadContext));
            }
        }

        public IEditorUIContextMenuManager EditorUIContextMenuManager
        {
            get
            {
                ThrowIfDisposed();
                return _editorUIContextMenuManager ?? (_editorUIContextMenuManager =
                    new EditorUIContextMenuManager(_environment.EditorUIContextMenuManager));
            }
        }

        public IInputManager InputManager
        {
            get
            {
                ThrowIfDisposed();
                // Like DocManager, this wrapper also takes _isCadContext along with the inner
                // InputManager.
                return _inputManager ?? (_inputManager = new InputManager(_environment.InputManager, _isCadContext));
            }
        }

        public IOpenCadObjectService OpenCadObjectService
        {
            get
            {
                ThrowIfDisposed();
                // The only service given the logger, passed alongside the inner
                // OpenCadObjectService.
                return _openCadObjectService ?? (_openCadObjectService = new OpenCadObjectService(_environment.OpenCadObjectService, _logger));
            }
        }

        public IEditorReactorRegistrator EditorReactorRegistrator
        {
            get
            {
                ThrowIfDisposed();
                return _editorReactorRegistrator ?? (_editorReactorRegistrator = new EditorReactorRegistrator(_environment.EditorReactorRegistrator));
            }
        }

        public IDocManagerReactorRegistrator DocManagerReactorRegistrator
        {
            get
            {
                ThrowIfDisposed();
                return _docManagerReactorRegistrator ??
                       (_docManagerReactorRegistrator =
                           new DocManagerReactorRegistrator(_environment.DocManagerReactorRegistrator));
            }
        }

        public IJigFactory JigFactory
        {
            get
            {
                ThrowIfDisposed();
                return _jigFactory ?? (_jigFactory = new JigFactory(_environment.JigFactory));
            }
        }

        public ICadPaletteManager CadPaletteManager
        {
            get
            {
                ThrowIfDisposed();
                return _cadPaletteManager ?? (_cadPaletteManager = new CadPaletteManager(_environment.CadPaletteManager));
            }
        }

        public ICustomOsnapManager CustomOsnapManager
        {
            get
            {
                ThrowIfDisposed();
                return _customOsnapManager ?? (_customOsnapManager = new CustomOsnapManager(_environment.CustomOsnapManager));
            }
        }

        public ICustomOsnapActivator CustomOsnapActivator
        {
            get
            {
                ThrowIfDisposed();
                return _customOsnapActivator ?? (_customOsnapActivator = new CustomOsnapActivator(_environment.CustomOsnapActivator));
            }
        }

        public IViewReactorManager ViewReactorManager
        {
            get
            {
                ThrowIfDisposed();
                return _viewReactorManager ?? (_viewReactorManager = new ViewReactorManager(_environment.ViewReactorManager));
            }
        }

        public IViewInvalidator ViewInvalidator
        {
            get
            {
                ThrowIfDisposed();
                return _viewInvalidator ?? (_viewInvalidator = new ViewInvalidator(_environment.ViewInvalidator));
            }
        }

        public ICurrentDocumentSwitcher CurrentDocumentSwitcher
        {
            get
            {
                ThrowIfDisposed();
                return _currentDocumentSwitcher ??
                       (_currentDocumentSwitcher = new CurrentDocumentSwitcher(_environment.CurrentDocumentSwitcher));
            }
        }

        public IDbObjectDeserializationReactorManager DbObjectDeserializationReactorManager
        {
            get
            {
                ThrowIfDisposed();
                return _dbObjectDeserializationReactorManager ??
                       (_dbObjectDeserializationReactorManager =
                           new DbObjectDeserializationReactorManager(_environment.DbObjectDeserializationReactorManager));
            }
        }

        public ICadDatabaseProvider CadDatabaseProvider
        {
            get
            {
                ThrowIfDisposed();
                return _cadDatabaseProvider ??
                       (_cadDatabaseProvider = new CadDatabaseProvider(_environment.CadDatabaseProvider));
            }
        }

        public IInputContextReactorRegister InputContextReactorRegister
        {
            get
            {
                ThrowIfDisposed();
                // Built with no argument, so this register does not depend on _environment. It can
                // be created even when the matching inner member would be absent.
                return _inputContextReactorRegister ??
                       (_inputContextReactorRegister = new InputContextReactorRegister());
            }
        }

        public IInputPointMonitorRegister InputPointMonitorRegister
        {
            get
            {
                ThrowIfDisposed();
                // Like InputContextReactorRegister, this is created without any inner object from
                // _environment.
                return _inputPointMonitorRegister ??
                       (_inputPointMonitorRegister = new InputPointMonitorRegister());
            }
        }

        public ISelectionSetReactorRegister SelectionSetReactorRegister
        {
            get
            {
                ThrowIfDisposed();
                // Also parameterless. It is the third register whose creation does not read
                // _environment.
                return _selectionSetReactorRegister ??
                       (_selectionSetReactorRegister = new SelectionSetReactorRegister());
            }
        }

        public IDbObjectReactorRegister DbObjectReactorRegister
        {
            get
            {
                ThrowIfDisposed();
                // Unlike the neighbouring DatabaseReactorRegister, this one wraps an inner object
                // from _environment.
                return _dbObjectReactorRegister ?? (_dbObjectReactorRegister = 
                    new DbObjectReactorRegister(_environment.DbObjectReactorRegister));
            }
        }

        public IDatabaseReactorRegister DatabaseReactorRegister
        {
            get
            {
                ThrowIfDisposed();
                // Parameterless, like the other three registers that take nothing from
                // _environment.
                return _databaseReactorRegister ?? (_databaseReactorRegister =
                    new DatabaseReactorRegister());
            }
        }

        public IQuitReactorRegistrator QuitReactorRegistrator
        {
            get
            {
                ThrowIfDisposed();
                // Wraps the inner QuitReactorRegistrator. As with every service here, the wrapper
                // is cached, so repeated reads share one instance.
                return _quitReactorRegistrator ?? (_quitReactorRegistrator =
                    new QuitReactorRegistrator(_environment.QuitReactorRegistrator));
            }
        }

        public IEntityToMeshConverter EntityToMeshConverter
        {
            get
            {
                ThrowIfDisposed();
                return _entityToMeshConverter ??
                       (_entityToMeshConverter = new EntityToMeshConverter(_environment.EntityToMeshConverter));
            }
        }

        public IProtectionManager ProtectionManager
        {
            get
            {
                ThrowIfDisposed();
                return _protectionManager ?? (_protectionManager =
                    new ProtectionManager(_environment.ProtectionManager));
            }
        }

        public IEnvironmentVariablesManager EnvironmentVariablesManager
        {
            get
            {
                ThrowIfDisposed();
                return _environmentVariablesManager ?? (_environmentVariablesManager =
                    new EnvironmentVariablesManager(_environment.EnvironmentVariablesManager));
            }
        }

        /// <summary>
        /// Disposes each wrapper that was created. The null-conditional calls skip any service
        /// whose property was never read. _environment and _logger are not disposed here, and the
        /// cache fields are not cleared afterwards. The order follows the field declarations except
        /// where noted below.
        /// </summary>
        protected override void FreeUnmanagedResources()
        {
            _cadCommandManager?.Dispose();
            _cadDbObjectInheritorRegister?.Dispose();
            _contextMenuFactory?.Dispose();
            _docManager?.Dispose();
            _editorUIContextMenuManager?.Dispose();
            _inputManager?.Dispose();
            _openCadObjectService?.Dispose();
            _editorReactorRegistrator?.Dispose();
            _docManagerReactorRegistrator?.Dispose();
            _jigFactory?.Dispose();
            _cadPaletteManager?.Dispose();
            _customOsnapManager?.Dispose();
            _customOsnapActivator?.Dispose();
            _viewReactorManager?.Dispose();
            _viewInvalidator?.Dispose();
            _currentDocumentSwitcher?.Dispose();
            _dbObjectDeserializationReactorManager?.Dispose();
            _cadDatabaseProvider?.Dispose();
            _inputContextReactorRegister?.Dispose();
            _inputPointMonitorRegister?.Dispose();
            _selectionSetReactorRegister?.Dispose();
            // The database register is disposed before the DbObject register, which reverses their
            // order of declaration and of the properties above.
            _databaseReactorRegister?.Dispose();
            _dbObjectReactorRegister?.Dispose();
            _quitReactorRegistrator?.Dispose();
            _entityToMeshConverter?.Dispose();
            _protectionManager?.Dispose();
            // Last to be disposed. Any wrapper added in future needs its own line here, or it will
            // never be disposed with this environment.
            _environmentVariablesManager?.Dispose();
        }
    }
}
