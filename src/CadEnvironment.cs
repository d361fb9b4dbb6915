/*
 * Gives callers a stack-only set of CAD services by wrapping the members of a
 * CadEnvironmentInternal in public wrapper types. The constructor builds every wrapper and then
 * tells the shared CadContextMonitor that an environment exists. The properties only hand out
 * those wrappers, and the UnhandledException event is forwarded to the static CadApplication
 * event. Dispose releases each wrapper and then tells the monitor the environment is gone, so each
 * construction must be matched by exactly one Dispose to keep the monitor's count of live
 * environments right.
 */
using JetBrains.Annotations;
using Nanosoft.Common.CodeConventions.Attributes;
using Nanosoft.Common.Logging;
using Galmeria.CadInterop.CadPalettes;
using Galmeria.CadInterop.Commands;
using Galmeria.CadInterop.CustomOsnapMode;
using Galmeria.CadInterop.EditorContextMenu;
using Galmeria.CadInterop.Jiging;
using Galmeria.CadInterop.ParametricModeling;
using Galmeria.CadInterop.Reactors.ApplicationReactors;
using Galmeria.CadInterop.Services;
using Galmeria.CadInterop.Objects.CustomObjects;

namespace Galmeria.CadInterop;

/// <summary>
/// Доступ к различным возможностям САПР.
/// Доступ к граниченному набору возможностей САПР:
/// 1) по большей части - программный интерфейс САПР
/// 2) классы-сервисы САПР
/// 3) часть функциональности AutoCAD SDK
/// </summary>
[PublicAPI]
[StructShouldBeCheckedBeforeUse(nameof(IsInitialized))]
public readonly ref struct CadEnvironment
{
	/// <summary>
	/// This holds the internal environment only so Dispose can reach its CadContextMonitor; the
	/// wrappers are built from it once, in the constructor.
	/// </summary>
	[NotNull] private readonly CadEnvironmentInternal _environment;
	/// <summary>
	/// This is set true as the last constructor step; a default(CadEnvironment) leaves it false and
	/// every wrapper field at its default value.
	/// </summary>
	private readonly bool _isInitialized;
	private readonly CadCommandManager _cadCommandManager;
	private readonly CadDbObjectInheritorRegister _cadDbObjectInheritorRegister;
	private readonly ContextMenuFactory _contextMenuFactory;
	private readonly DocManager _docManager;
	private readonly DocumentCloser _documentCloser;
	private readonly EditorUIContextMenuManager _editorUIContextMenuManager;
	private readonly InputManager _inputManager;
	private readonly OpenCadObjectService _openCadObjectService;
	private readonly EditorReactorRegistrator _editorReactorRegistrator;
	private readonly DocManagerReactorRegistrator _documentReactorRegistrator;
	private readonly JigFactory _jigFactory;
	private readonly CadPaletteManager _cadPaletteManager;
	private readonly CustomOsnapManager _customOsnapManager;
	private readonly CustomOsnapActivator _customOsnapActivator;
	private readonly ViewReactorManager _viewReactorManager;
	private readonly CurrentDocumentSwitcher _currentDocumentSwitcher;
	private readonly DbObjectDeserializationReactorManager _dbObjectDeserializationReactorManager;
	private readonly CadDatabaseProvider _cadDatabaseProvider;
	private readonly InputContextReactorRegister _inputContextReactorRegister;
	private readonly InputPointMonitorRegister _inputPointMonitorRegister;
	private readonly InputPointFilterRegister _inputPointFilterRegister;
	private readonly SelectionSetReactorRegister _selectionSetReactorRegister;
	private readonly DbObjectReactorRegister _dbObjectReactorRegister;
	private readonly DatabaseReactorRegister _databaseReactorRegistrator;
	private readonly QuitReactorRegistrator _quitReactorRegistrator;
	private readonly EntityToMeshConverter _entityToMeshConverter;
	private readonly ProtectionManager _protectionManager;
	private readonly EnvironmentVariablesManager _environmentVariablesManager;
	private readonly Mc3DPartsManipulator _mc3DPartsManipulator;
	private readonly McFlattenService _mcFlattenService;
	private readonly OnIdleReactorRegistrator _onIdleReactorRegistrator;

	/// <summary>
	/// Passing false for isCadContext still registers this instance with the CadContextMonitor
	/// below, because that call does not depend on the flag.
	/// </summary>
	internal CadEnvironment([NotNull] CadEnvironmentInternal environment
		, [NotNull] ILogger logger
		, bool isCadContext = true)
	{
		_environment = environment;
		// Most wrappers take the same-named member of the internal environment, so the constructor
		// reads each such member once and keeps only the wrappers.
		_cadCommandManager = new CadCommandManager(environment.CadCommandManager);
		_cadDbObjectInheritorRegister = new CadDbObjectInheritorRegister(environment.CadDbObjectInheritorRegister);
		_contextMenuFactory = new ContextMenuFactory(environment.ContextMenuFactory);
		// Only DocManager and InputManager receive isCadContext, and only OpenCadObjectService
		// receives the logger.
		_docManager = new DocManager(environment.DocManager, isCadContext);
		// DocumentCloser and the input-context, input-point, selection-set and database registers
		// take no internal counterpart and are created new for each environment.
		_documentCloser = new DocumentCloser();
		_editorUIContextMenuManager = new EditorUIContextMenuManager(environment.EditorUIContextMenuManager);
		_inputManager = new InputManager(environment.InputManager, isCadContext);
		_openCadObjectService = new OpenCadObjectService(environment.OpenCadObjectService, logger);
		_editorReactorRegistrator = new EditorReactorRegistrator(environment.EditorReactorRegistrator);
		_documentReactorRegistrator = new DocManagerReactorRegistrator(environment.DocManagerReactorRegistrator);
		_jigFactory = new JigFactory(environment.JigFactory);
		_cadPaletteManager = new CadPaletteManager(environment.CadPaletteManager);
		_customOsnapManager = new CustomOsnapManager(environment.CustomOsnapManager);
		_customOsnapActivator = new CustomOsnapActivator(environment.CustomOsnapActivator);
		_viewReactorManager = new ViewReactorManager(environment.ViewReactorManager);
		_currentDocumentSwitcher = new CurrentDocumentSwitcher(environment.CurrentDocumentSwitcher);
		_dbObjectDeserializationReactorManager = new DbObjectDeserializationReactorManager(environment.DbObjectDeserializationReactorManager);
		_cadDatabaseProvider = new CadDatabaseProvider(environment.CadDatabaseProvider);
		_inputContextReactorRegister = new InputContextReactorRegister();
		_inputPointMonitorRegister = new InputPointMonitorRegister();
		_selectionSetReactorRegister = new SelectionSetReactorRegister();
		_inputPointFilterRegister = new InputPointFilterRegister();
		_dbObjectReactorRegister = new DbObjectReactorRegister(environment.DbObjectReactorRegister);
		_databaseReactorRegistrator = new DatabaseReactorRegister();
		_quitReactorRegistrator = new QuitReactorRegistrator(environment.QuitReactorRegistrator);
		_entityToMeshConverter = new EntityToMeshConverter(environment.EntityToMeshConverter);
		_protectionManager = new ProtectionManager(environment.ProtectionManager);
		_environmentVariablesManager = new EnvironmentVariablesManager(environment.EnvironmentVariablesManager);
		_mc3DPartsManipulator = new Mc3DPartsManipulator(environment.Mc3DPartsManipulator);
		_mcFlattenService = new McFlattenService(environment.McFlattenService);
		_onIdleReactorRegistrator = new OnIdleReactorRegistrator(environment.OnIdleReactorRegistrator);
		// The monitor is told only after every wrapper is built, so if a wrapper constructor
		// throws, the count is not raised and there is nothing for Dispose to balance.
		environment.CadContextMonitor.CadEnvironmentCreated();
		_isInitialized = true;
	}

	/// <summary>
	/// Callers must check this before use, because default(CadEnvironment) can exist without the
	/// constructor ever running.
	/// </summary>
	public bool IsInitialized => _isInitialized;

	/// <summary>
	/// Adding or removing a handler changes the static CadApplication event, so a subscription
	/// outlives this instance and receives exceptions that any caller reports through
	/// CadApplication.OnUnhandledException.
	/// </summary>
	public event CadUnhandledExceptionEventHandler UnhandledException
	{
		add => CadApplication.UnhandledException += value;
		remove => CadApplication.UnhandledException -= value;
	}

	/// <summary>
	/// Each property returns the field set in the constructor and creates nothing when it is read.
	/// </summary>
	public CadCommandManager CadCommandManager => _cadCommandManager;
	public CadDbObjectInheritorRegister CadDbObjectInheritorRegister => _cadDbObjectInheritorRegister;
	public ContextMenuFactory ContextMenuFactory => _contextMenuFactory;
	public DocManager DocManager => _docManager;
	public DocumentCloser DocumentCloser => _documentCloser;
	public EditorUIContextMenuManager EditorUIContextMenuManager => _editorUIContextMenuManager;
	public InputManager InputManager => _inputManager;
	public OpenCadObjectService OpenCadObjectService => _openCadObjectService;
	public EditorReactorRegistrator EditorReactorRegistrator => _editorReactorRegistrator;
	public DocManagerReactorRegistrator DocManagerReactorRegistrator => _documentReactorRegistrator;
	public JigFactory JigFactory => _jigFactory;
	public CadPaletteManager CadPaletteManager => _cadPaletteManager;
	public CustomOsnapManager CustomOsnapManager => _customOsnapManager;
	public CustomOsnapActivator CustomOsnapActivator => _customOsnapActivator;
	public ViewReactorManager ViewReactorManager => _viewReactorManager;
	public CurrentDocumentSwitcher CurrentDocumentSwitcher => _currentDocumentSwitcher;
	public DbObjectDeserializationReactorManager DbObjectDeserializationReactorManager => _dbObjectDeserializationReactorManager;
	public CadDatabaseProvider CadDatabaseProvider => _cadDatabaseProvider;
	public InputContextReactorRegister InputContextReactorRegister => _inputContextReactorRegister;
	public InputPointMonitorRegister InputPointMonitorRegister => _inputPointMonitorRegister;
	public InputPointFilterRegister InputPointFilterRegister => _inputPointFilterRegister;
	public SelectionSetReactorRegister SelectionSetReactorRegister => _selectionSetReactorRegister;
	public DbObjectReactorRegister DbObjectReactorRegister => _dbObjectReactorRegister;
	public DatabaseReactorRegister DatabaseReactorRegister => _databaseReactorRegistrator;
	public QuitReactorRegistrator QuitReactorRegistrator => _quitReactorRegistrator;
	public EntityToMeshConverter EntityToMeshConverter => _entityToMeshConverter;
	public ProtectionManager ProtectionManager => _protectionManager;
	public EnvironmentVariablesManager EnvironmentVariablesManager => _environmentVariablesManager;
	public Mc3DPartsManipulator Mc3DPartsManipulator => _mc3DPartsManipulator;
	public McFlattenService McFlattenService => _mcFlattenService;
	public OnIdleReactorRegistrator OnIdleReactorRegistrator => _onIdleReactorRegistrator;

	/// <summary>
	/// Being internal, this can only be called from inside this assembly, so the code that creates
	/// an environment is the code that ends it.
	/// </summary>
	internal void Dispose()
	{
		// Wrappers are released in field declaration order, which matches construction order
		// except that the input-point filter and selection-set registers are swapped.
		_cadCommandManager.Dispose();
		_cadDbObjectInheritorRegister.Dispose();
		_contextMenuFactory.Dispose();
		_docManager.Dispose();
		_documentCloser.Dispose();
		_editorUIContextMenuManager.Dispose();
		_inputManager.Dispose();
		_openCadObjectService.Dispose();
		_editorReactorRegistrator.Dispose();
		_documentReactorRegistrator.Dispose();
		_jigFactory.Dispose();
		_cadPaletteManager.Dispose();
		_customOsnapManager.Dispose();
		_customOsnapActivator.Dispose();
		_viewReactorManager.Dispose();
		_currentDocumentSwitcher.Dispose();
		_dbObjectDeserializationReactorManager.Dispose();
		_cadDatabaseProvider.Dispose();
		_inputContextReactorRegister.Dispose();
		_inputPointMonitorRegister.Dispose();
		_inputPointFilterRegister.Dispose();
		_selectionSetReactorRegister.Dispose();
		_dbObjectReactorRegister.Dispose();
		_databaseReactorRegistrator.Dispose();
		_quitReactorRegistrator.Dispose();
		_entityToMeshConverter.Dispose();
		_protectionManager.Dispose();
		_environmentVariablesManager.Dispose();
		_mc3DPartsManipulator.Dispose();
		_mcFlattenService.Dispose();
		_onIdleReactorRegistrator.Dispose();
		// This runs after the wrappers are released, so IsCadContext stays true while they are
		// disposed; each call decrements once, so it must run exactly once per constructed
		// environment.
		_environment.CadContextMonitor.CadEnvironmentDisposed();
	}
}
