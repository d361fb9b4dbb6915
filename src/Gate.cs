/*
 * Builds the library's executors, reactors, database provider and command line manager around the
 * host's services, then assembles them into one environment. All of these parts reach that
 * environment through a shared provider that is created before any of them. The constructor must
 * finish before Start, which finds add-ins by reflection and initialises them one at a time.
 * Disposing calls each add-in's uninit method, cancels queued actions, then disposes every part
 * the constructor made. The reactor properties are the same objects placed in the environment, so
 * the host's calls on them reach the add-ins that registered there.
 */
using System.Globalization;
using System.Reflection;
using Galmeria.CadInterop.CadPalettes;
using Galmeria.CadInterop.Commands;
using Galmeria.CadInterop.Context;
using Galmeria.CadInterop.CustomOsnapMode;
using Galmeria.CadInterop.EditorContextMenu;
using Galmeria.CadInterop.Jiging;
using Galmeria.CadInterop.Objects.CustomObjects;
using Galmeria.CadInterop.ParametricModeling;
using Galmeria.CadInterop.Reactors.ApplicationReactors;
using Galmeria.CadInterop.Reactors.ViewReactor;
using Galmeria.CadInterop.Services;
using JetBrains.Annotations;
using Nanosoft.Common.Logging;
using Nanosoft.Scaffolding;

namespace Galmeria.CadInterop;

/// <summary>
/// The start of the library. The host builds it with its configuration and its adapter's services;
/// the gate makes the library's own parts, builds the environment, starts the add-ins and gives the
/// host the dispatchers it must call. Dispose stops the add-ins and frees what the gate made.
/// </summary>
internal sealed class Gate : Disposable
{
	/// <summary>
	/// Created by the field initializer, before the constructor body runs, so each executor and
	/// reactor below receives this provider while its CadEnvironment is still unset. CadEnvironment
	/// is set only at the end of the constructor, and the provider is disposed last.
	/// </summary>
	[NotNull] private readonly CadEnvironmentInternalProvider _environmentInternalProvider = new();
	/// <summary>
	/// Built from the finished environment and handed to both InitDelegate and UninitDelegate.
	/// </summary>
	[NotNull] private readonly CadEnvironmentProvider _environmentProvider;
	/// <summary>
	/// Runs actions through the configuration's dispatcher. Like the idle executor below, it has
	/// its queued actions cancelled and is disposed when the gate is disposed.
	/// </summary>
	[NotNull] private readonly DispatcherCadContextExecutor _dispatcherExecutor;
	[NotNull] private readonly CadContextExecutor _onIdleExecutor;
	[NotNull] private readonly CadCommandLineManager _commandLineManager;
	/// <summary>
	/// Read once in the constructor and passed to the start of every add-in.
	/// </summary>
	private readonly nint _cadWindowHandle;
	/// <summary>
	/// Holds add-in instances in the order they were created; dispose walks this list in the same
	/// order.
	/// </summary>
	[NotNull, ItemNotNull] private readonly List<object> _addIns = [];

	internal Gate(
		[NotNull] GateConfigurationParameters configuration,
		[NotNull] ICadCommandManager cadCommandManager,
		[NotNull] ICadDbObjectInheritorRegister cadDbObjectInheritorRegister,
		[NotNull] IContextMenuFactory contextMenuFactory,
		[NotNull] IDocManager docManager,
		[NotNull] IEditorUIContextMenuManager editorUIContextMenuManager,
		[NotNull] IInputManager inputManager,
		[NotNull] ICadWindowManager cadWindowManager,
		[NotNull] IOpenCadObjectService openCadObjectService,
		[NotNull] IJigFactory jigFactory,
		[NotNull] ICadPaletteManager cadPaletteManager,
		[NotNull] ICustomOsnapManager customOsnapManager,
		[NotNull] ICustomOsnapActivator customOsnapActivator,
		[NotNull] ICurrentDocumentSwitcher currentDocumentSwitcher,
		[NotNull] IDbObjectReactorRegister dbObjectReactorRegister,
		[NotNull] ICadCommandLineManagerInternal cadCommandLineManager,
		[NotNull] IEntityToMeshConverter entityToMeshConverter,
		[NotNull] IProtectionManager protectionManager,
		[NotNull] IEnvironmentVariablesManager environmentVariablesManager,
		[NotNull] IMc3DPartsManipulator mc3DPartsManipulator,
		[NotNull] IMcFlattenService mcFlattenService,
		[NotNull] IDocManagerReactorControllerFactory docManagerReactorControllerFactory,
		[NotNull] IQuitReactorControllerFactory quitReactorControllerFactory)
	{
		// These two arguments are used right away in the constructor, so they are checked first;
		// the other services are passed on as given.
		Guard.ThrowIf.Argument.IsNull(configuration);
		Guard.ThrowIf.Argument.IsNull(cadWindowManager);
		var logger = configuration.Logger;
		var dispatcher = configuration.Dispatcher;

		_cadWindowHandle = cadWindowManager.GetCadWindowHandler();
		_dispatcherExecutor = new DispatcherCadContextExecutor(dispatcher, _environmentInternalProvider, logger);
		// Bound to the dispatcher's thread id rather than to the dispatcher itself.
		_onIdleExecutor = new CadContextExecutor(dispatcher.ThreadId, _environmentInternalProvider, logger);
		EditorReactor = new EditorReactorInternal(_environmentInternalProvider, logger);
		DocManagerReactor = new DocManagerReactorInternal(_environmentInternalProvider, docManagerReactorControllerFactory, logger);
		QuitReactor = new QuitReactorInternal(_environmentInternalProvider, quitReactorControllerFactory, logger);
		ViewReactor = new ViewReactorInternal();
		OnIdleReactor = new OnIdleReactorInternal(_environmentInternalProvider, logger);
		DeserializationReactorManager = new DbObjectDeserializationReactorManagerInternal(_environmentInternalProvider, logger);
		DatabaseProvider = new CadDatabaseProviderInternal(openCadObjectService);
		// Needs DatabaseProvider, so it is built after it.
		_commandLineManager = new CadCommandLineManager(dispatcher, DatabaseProvider, docManager, cadCommandLineManager);

		// The environment is made last because it takes every reactor and executor created above;
		// the same instances are exposed through the properties below.
		_environmentInternalProvider.CadEnvironment = new CadEnvironmentInternal(
			_dispatcherExecutor, _onIdleExecutor, cadCommandManager, cadDbObjectInheritorRegister, contextMenuFactory,
			docManager, editorUIContextMenuManager, inputManager, cadWindowManager, openCadObjectService, EditorReactor,
			DocManagerReactor, jigFactory, cadPaletteManager, customOsnapManager, customOsnapActivator, ViewReactor,
			currentDocumentSwitcher, DeserializationReactorManager, DatabaseProvider, dbObjectReactorRegister,
			_commandLineManager, QuitReactor, entityToMeshConverter, protectionManager, environmentVariablesManager,
			mc3DPartsManipulator, mcFlattenService, OnIdleReactor);
		_environmentProvider = new CadEnvironmentProvider(_environmentInternalProvider.CadEnvironment, logger);
	}

	[NotNull] internal EditorReactorInternal EditorReactor { get; }
	[NotNull] internal DocManagerReactorInternal DocManagerReactor { get; }
	[NotNull] internal QuitReactorInternal QuitReactor { get; }
	[NotNull] internal ViewReactorInternal ViewReactor { get; }
	[NotNull] internal OnIdleReactorInternal OnIdleReactor { get; }
	[NotNull] internal DbObjectDeserializationReactorManagerInternal DeserializationReactorManager { get; }
	[NotNull] internal CadDatabaseProviderInternal DatabaseProvider { get; }

	/// <summary>The environment the per-document and per-object dispatchers that the host makes are built with.</summary>
	[NotNull] internal CadEnvironmentInternalProvider EnvironmentInternalProvider => _environmentInternalProvider;

	/// <summary>
	/// In each assembly, each public class with a public parameterless constructor and a public
	/// method <c>void X(InitParameters)</c> is created once and that method is called.
	/// </summary>
	internal void Start([NotNull, ItemNotNull] IEnumerable<Assembly> addInAssemblies)
	{
		Guard.ThrowIf.Argument.IsNull(addInAssemblies);
		// Start throws once the gate has been disposed.
		ThrowIfDisposed();

		// One InitDelegate serves all add-ins; the ANSI code page used is that of the culture
		// current when Start runs.
		var initDelegate = new InitDelegate(_environmentProvider, _dispatcherExecutor, _onIdleExecutor, _commandLineManager,
			_cadWindowHandle, CultureInfo.CurrentCulture.TextInfo.ANSICodePage);
		// Only exported (public) types are scanned, assembly by assembly, in the order given.
		foreach (var type in addInAssemblies.SelectMany(a => a.GetExportedTypes()))
		{
			var init = FindMethod(type, typeof(InitParameters));
			// Skips types without the init method, abstract types (interfaces and static classes
			// included) and types with no public parameterless constructor. ExampleReactors has no
			// InitParameters method and Tag needs a context, so neither becomes an add-in.
			if (init == null || type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null)
				continue;

			// The constructor check above rules out a null result here. An exception thrown by the
			// constructor comes out wrapped in TargetInvocationException and ends Start, leaving
			// the earlier add-ins in the list.
			var addIn = Activator.CreateInstance(type)!;
			// The instance is listed before its init is invoked, so if InvokeInit throws out of
			// Start, the instance is still in the list that dispose walks.
			_addIns.Add(addIn);
			initDelegate.InvokeInit(init, addIn);
		}
	}

	/// <summary>
	/// Calls each add-in's <c>void Y(UninitParameters)</c>, in the order they were started.
	/// </summary>
	protected override void FreeManagedResources()
	{
		var uninitDelegate = new UninitDelegate(_environmentProvider);
		foreach (var addIn in _addIns)
		{
			// The uninit method is looked up again for each instance; an add-in without one is
			// skipped.
			var uninit = FindMethod(addIn.GetType(), typeof(UninitParameters));
			if (uninit != null)
				uninitDelegate.InvokeUninit(uninit, addIn);
		}

		// Pending actions are cancelled after every add-in has been uninitialised, so actions
		// queued during uninit are cancelled too. This also happens before the executors are
		// disposed.
		_dispatcherExecutor.CancelAllActions();
		_onIdleExecutor.CancelAllActions();
		_commandLineManager.Dispose();
		_dispatcherExecutor.Dispose();
		_onIdleExecutor.Dispose();
		EditorReactor.Dispose();
		DocManagerReactor.Dispose();
		QuitReactor.Dispose();
		ViewReactor.Dispose();
		OnIdleReactor.Dispose();
		DeserializationReactorManager.Dispose();
		DatabaseProvider.Dispose();
		// Disposed last because every part above was given this provider at construction.
		_environmentInternalProvider.Dispose();
	}

	/// <summary>
	/// Matches by signature, not by name: the first public instance method, inherited ones
	/// included, that returns void and takes exactly one parameter of exactly parameterType. A
	/// method whose parameter is a subclass of that type does not match. GetMethods returns methods
	/// in no set order, so if two methods match, which one is used is not defined.
	/// </summary>
	[CanBeNull]
	private static MethodInfo FindMethod([NotNull] Type type, [NotNull] Type parameterType)
		=> type.GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(m =>
			m.ReturnType == typeof(void) && m.GetParameters() is [{ } p] && p.ParameterType == parameterType);
}
