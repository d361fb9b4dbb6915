/*
 * Serves as the abstract base for custom drawing-database entities. Many public object and entity
 * members delegate to an IDbEntityController that must be assigned through DbEntityController
 * before use. The host calls internal wrappers that run each abstract subclass hook under one
 * error policy. The constructor takes seven services from a CadContext. CreateServiceController
 * wraps those services into a GraphicController inside a stack-only scope, and that scope disposes
 * the wrappers when the call ends. Before almost every hook, the subclass is asked whether its
 * graphic parts need invalidating. An exception thrown by a hook is passed to
 * CadApplication.OnUnhandledException: it is rethrown when that returns false, and otherwise a
 * neutral fallback value is returned.
 */
using System;
using Galmeria.CadInterop.CustomGrip;
using Galmeria.CadInterop.Logging;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Objects.Primitives.MText;
using Galmeria.CadInterop.ParametricModeling;
using Galmeria.CadInterop.Reactors.ObjectReactors;
using Galmeria.CadInterop.Services;
using JetBrains.Annotations;
using Guard;

namespace Galmeria.CadInterop.Objects.CustomObjects
{
    /// <summary>
    /// Base class for CustomEntities.
    /// </summary>
    [PublicAPI]
    public abstract partial class CadDbEntityBase : ICustomDbEntity, ICadDbObjectInternal
    {
        /// <summary>
        /// Starts out null and is filled in later through the internal DbEntityController setter;
        /// until then every member that reads the property throws.
        /// </summary>
        [CanBeNull]
        private IDbEntityController _dbEntityController;
        /// <summary>
        /// Receives this entity after each successful DWG or DXF read, once the subclass has loaded
        /// its fields.
        /// </summary>
        [NotNull]
        private readonly IDbObjectDeserializationNotifier _deserializationNotifier;

        /// <summary>
        /// Kept as the concrete MTextCreator so that DisposeInternal can walk its Cookies; it is
        /// also handed, unwrapped, to every per-call service controller.
        /// </summary>
        [NotNull]
        private readonly MTextCreator _mTextCreator;

        [NotNull]
        private readonly IDocManager _docManager;

        [NotNull]
        private readonly ICadDatabaseProviderInternal _databaseProvider;

        [NotNull]
        private readonly IOpenCadObjectService _openCadObjectService;

        [NotNull]
        private readonly IMc3DPartsManipulator _partsManipulator;

        [NotNull]
        private readonly IMcFlattenService _flattenService;

        /// <summary>
        /// Makes DisposeInternal run its cleanup only once, however many times it is called.
        /// </summary>
        private bool _isDisposed;

        /// <summary>
        /// Subclasses must pass a context that ThrowIfMismatchContext accepts as a CadContext,
        /// because the seven services are read from that concrete type's internal properties.
        /// </summary>
        protected CadDbEntityBase([NotNull] ICadContext context)
        {
            // Runs before the type check, so a null context is reported as a null argument and
            // never reaches ThrowIfMismatchContext.
            Guard.ThrowIf.Argument.IsNull(context, nameof(context));
            var cadContext = context.ThrowIfMismatchContext<CadContext>();
            _deserializationNotifier = cadContext.DeserializationNotifier;
            _mTextCreator = cadContext.MTextCreator;
            _docManager = cadContext.DocManager;
            _partsManipulator = cadContext.PartsManipulator;
            _databaseProvider = cadContext.DatabaseProvider;
            _openCadObjectService = cadContext.OpenCadObjectService;
            _flattenService = cadContext.FlattenService;
        }

        /// <summary>
        /// Explicit implementation, so the native object is reachable only through the
        /// INativeObjectHolder interface; like the other forwarding members, it throws while no
        /// controller is assigned.
        /// </summary>
        INativeObjectWrapper INativeObjectHolder.NativeObject => DbEntityController.NativeObject;

        /// <summary>
        /// Internal so that code in this assembly can attach the controller after construction.
        /// Setting it to null puts the entity back into the state where forwarding members throw.
        /// </summary>
        [NotNull]
        internal IDbEntityController DbEntityController
        {
            // Throws NullReferenceException with the field name as the message instead of
            // returning null, so a missing assignment fails at the first forwarded call.
            get => _dbEntityController ?? throw new NullReferenceException(nameof(_dbEntityController));
            set => _dbEntityController = value;
        }

        /// <summary>
        /// Open state and open count come from the controller; this class keeps no copy of them.
        /// </summary>
        bool ICadDbObjectInternal.IsOpen => DbEntityController.IsOpen;

        int ICadDbObjectInternal.OpenCount => DbEntityController.OpenCount;

        void ICadDbObjectInternal.WasOpened() => DbEntityController.WasOpened();

        /// <summary>
        /// Evaluated at the start of every internal wrapper below except OnSetLayerInternal, and on
        /// its own by WantRegenInternal, so it can run several times for one host operation.
        /// </summary>
        protected abstract bool DoNeedInvalidateGraphicParts();
        /// <summary>
        /// Called only when DoNeedInvalidateGraphicParts returns true. The controller passed in is
        /// disposed when the calling wrapper returns, so it is valid only during this call.
        /// </summary>
        protected abstract void InvalidateGraphicParts(GraphicController graphicController);

        /// <summary>
        /// Result is returned by SubSetAttributesInternal; after a handled exception the host gets
        /// DrawableAttributes.DrawableNone instead.
        /// </summary>
        protected abstract DrawableAttributes SubSetAttributes();

        /// <summary>
        /// Gets the same GraphicController that was just used for invalidation in
        /// SubWorldDrawInternal; its return value goes to the host, with false after a handled
        /// failure.
        /// </summary>
        protected abstract bool SubWorldDraw([NotNull] IGiWorldDraw giWorldDraw, GraphicController graphicController);

        protected abstract void SubSetSelectionMarkersToWorld([NotNull] IGsMarkerController gsMarkerController);

        /// <summary>
        /// Runs under its own service controller, which is disposed once drawing returns; there is
        /// no fallback value because nothing is returned.
        /// </summary>
        protected abstract void SubViewportDraw(
            [NotNull] IGiViewportDraw giViewportDraw,
            ViewProps viewProps,
            GraphicController graphicController);

        protected abstract void SubSetSelectionMarkersToViewport([NotNull] IGsMarkerController gsMarkerController);

        /// <summary>
        /// Each of the four filer hooks runs after the invalidation check. Only the two In variants
        /// are followed by a deserialization notification, and only when the hook itself returns
        /// without throwing.
        /// </summary>
        protected abstract void DwgInFields([NotNull] IDbFiler filer);

        protected abstract void DwgOutFields([NotNull] IDbFiler filer);

        protected abstract void DxfInFields([NotNull] IDbFiler filer);

        protected abstract void DxfOutFields([NotNull] IDbFiler filer);

        /// <summary>
        /// Called after the host's erase handling through SubEraseInternal; erasing carries the
        /// erase or unerase direction unchanged.
        /// </summary>
        protected abstract void SubErase(bool erasing);

        /// <summary>
        /// The boolean answer passes straight through PreEraseInternal, and a handled exception
        /// yields false.
        /// </summary>
        protected abstract bool PreErase(bool erasing);

        /// <summary>
        /// Public and abstract. CopyFromInternal calls it only after both this entity and the
        /// source have had their graphic parts refreshed, and the source must be a CadDbEntityBase
        /// for that wrapper to reach this call.
        /// </summary>
        public abstract void CopyFrom([NotNull] ICadDbObject obj);

        protected abstract void SubTransformBy(CadMatrix3D viewXform);

        /// <summary>
        /// Must not return null; a handled failure in the wrapper gives the host an empty array
        /// instead.
        /// </summary>
        [NotNull]
        protected abstract CadPoint3D[] SubGetGripPoints(GraphicController graphicController);

        /// <summary>
        /// Receives the host's view unit size, grip size, view direction and bit flags unchanged,
        /// plus a GraphicController that lives only for this call.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        protected abstract ICustomGripData[] SubGetCustomGripPoints(
            GraphicController graphicController,
            double viewUnitSize,
            int gripSize,
            CadVector3D viewDirection,
            int bitFlags);

        /// <summary>
        /// Grip-data overload. It gets the same array the host passed to
        /// SubMoveGripPointsAtInternal, which rejects a null array before calling it.
        /// </summary>
        protected abstract void SubMoveGripPointsAt(
            GraphicController graphicController,
            [NotNull] [ItemNotNull] ICustomGripData[] gripAppData,
            CadVector3D offset,
            int bitFlags);

        /// <summary>
        /// Index-based overload. It runs without a GraphicController; the invalidation step before
        /// it builds and disposes a separate one of its own.
        /// </summary>
        protected abstract void SubMoveGripPointsAt([NotNull] int[] indices, CadVector3D offset);

        /// <summary>
        /// May return null here, but a handled exception in the wrapper turns into DbExtents.Zero
        /// rather than null.
        /// </summary>
        [CanBeNull]
        protected abstract DbExtents SubGetGeomExtents(GraphicController graphicController);

        [NotNull]
        protected abstract CadPoint3D[] SubGetOsnapPoints(
            GraphicController graphicController,
            OsnapMode osnapMode,
            GsMarker gsSelectionMark,
            CadPoint3D pickPoint,
            CadPoint3D lastPoint,
            CadMatrix3D viewXform);

        /// <summary>
        /// The wrapper copies the result object into separate out parameters and replaces any null
        /// array with an empty one.
        /// </summary>
        protected abstract bool SubGetDynamicUCSPE(out GetDynamicUCSPEResult dynamicUCSPEResult, CadPlane viewPlane);

        [NotNull]
        [ItemNotNull]
        protected abstract FullSubentityPath[] SubGetSubentityPathsAtGsMarker(
            SubentityType type,
            GsMarker gsMark,
            CadPoint3D pickPoint,
            CadMatrix3D xform);

        [NotNull]
        protected abstract GsMarker[] SubGetGsMarkersAtSubentityPath([NotNull] FullSubentityPath fullSubentityPath);

        protected abstract void SubTransformSubentityPathsBy(
            [NotNull] [ItemNotNull] FullSubentityPath[] fullSubentityPaths,
            CadMatrix3D xform);

        [CanBeNull]
        protected abstract DbExtents SubGetSubentityPathGeomExtents([NotNull] FullSubentityPath fullSubentityPath);

        /// <summary>
        /// Receives a GraphicController that is disposed when DragStatusInternal returns.
        /// </summary>
        protected abstract void DragStatus(GraphicController graphicController, EntityDragStatus entityDragStatus);

        /// <summary>
        /// Called through OnSetLayerInternal with no invalidation step and no exception handler, so
        /// anything thrown here reaches the caller directly.
        /// </summary>
        protected abstract void OnSetLayer([NotNull] string layerName, bool doSubEntities, bool allowHiddenLayer);

        #region Implementation IDbObject

        public void SetOwnerId(ObjectId objId)
        {
            throw new NotImplementedException();
        }

        public void CreateExtensionDictionary()
        {
            throw new NotImplementedException();
        }

        public void ReleaseExtensionDictionary()
        {
            throw new NotImplementedException();
        }

        public void UpgradeOpen()
        {
            throw new NotImplementedException();
        }

        public void DowngradeOpen()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Delegates to the controller; Close and Erase throw the controller's
        /// NullReferenceException if no controller has been assigned yet.
        /// </summary>
        public void Close()
        {
            DbEntityController.Close();
        }

        public void Erase(bool erasing = true)
        {
            DbEntityController.Erase(erasing);
        }

        public void HandOverTo(ICadDbObject newObject, bool keepXData = true, bool keepExtDict = true)
        {
            throw new NotImplementedException();
        }

        public void SwapIdWith(ObjectId otherId, bool swapXData = false, bool swapExtDict = false)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region Implementation IDbEntity

        public ObjectId BlockId()
        {
            throw new NotImplementedException();
        }

        public Color Color()
        {
            return DbEntityController.Color();
        }

        public void SetColor(Color color)
        {
            DbEntityController.SetColor(color);
        }

        public Transparency Transparency()
        {
            throw new NotImplementedException();
        }

        public void SetTransparency(Transparency transparency)
        {
            DbEntityController.SetTransparency(transparency);
        }

        public string PlotStyleName()
        {
            throw new NotImplementedException();
        }

        public PlotStyleNameType GetPlotStyleNameId(ObjectId id)
        {
            throw new NotImplementedException();
        }

        public void SetPlotStyleName(string newName, bool doSubentities = true)
        {
            throw new NotImplementedException();
        }

        public void SetPlotStyleName(PlotStyleNameType type, ObjectId newId, bool doSubentities = true)
        {
            throw new NotImplementedException();
        }

        public string Layer()
        {
            return DbEntityController.Layer();
        }

        public ObjectId LayerId()
        {
            return DbEntityController.LayerId();
        }

        /// <summary>
        /// Both SetLayer overloads pass the flags through to the controller unchanged; neither
        /// calls OnSetLayer directly.
        /// </summary>
        public void SetLayer(string newVal, bool doSubentities = true, bool allowHiddenLayer = false)
        {
            DbEntityController.SetLayer(newVal, doSubentities, allowHiddenLayer);
        }

        public void SetLayer(ObjectId layerId, bool doSubEntities = true, bool allowHiddenLayer = false)
        {
            DbEntityController.SetLayer(layerId, doSubEntities, allowHiddenLayer);
        }

        public string LineType()
        {
            throw new NotImplementedException();
        }

        public ObjectId LineTypeId()
        {
            throw new NotImplementedException();
        }

        public void SetLineType(string newVal, bool doSubentities = true)
        {
            throw new NotImplementedException();
        }

        public void SetLineType(ObjectId newVal, bool doSubentities = true)
        {
            throw new NotImplementedException();
        }

        public string Material()
        {
            throw new NotImplementedException();
        }

        public ObjectId MaterialId()
        {
            throw new NotImplementedException();
        }

        public void SetMaterial(string newVal, bool doSubentities = true)
        {
            throw new NotImplementedException();
        }

        public void SetMaterial(ObjectId newVal, bool doSubentities = true)
        {
            throw new NotImplementedException();
        }

        public void SetVisualStyle(
            ObjectId visualStyleId,
            VisualStyleType vsType = VisualStyleType.Full,
            bool doSubentities = true)
        {
            throw new NotImplementedException();
        }

        public ObjectId VisualStyleId(VisualStyleType vsType = VisualStyleType.Full)
        {
            throw new NotImplementedException();
        }

        public IGiMapper GetMaterialMapper()
        {
            throw new NotImplementedException();
        }

        public void SetMaterialMapper(IGiMapper mapper, bool doSubentities = true)
        {
            throw new NotImplementedException();
        }

        public double LineTypeScale()
        {
            throw new NotImplementedException();
        }

        public void SetLineTypeScale(double newValue, bool doSubentities = true)
        {
            throw new NotImplementedException();
        }

        public Visibility Visibility()
        {
            throw new NotImplementedException();
        }

        public void SetVisibility(Visibility newVal, bool doSubentities = true)
        {
            throw new NotImplementedException();
        }

        public LineWeight LineWeight()
        {
            return DbEntityController.LineWeight();
        }

        public void SetLineWeight(LineWeight newVal, bool doSubentities = true)
        {
            DbEntityController.SetLineWeight(newVal, doSubentities);
        }

        public CollisionType CollisionType()
        {
            throw new NotImplementedException();
        }

        public bool CastShadows()
        {
            throw new NotImplementedException();
        }

        public void SetCastShadows(bool newVal)
        {
            throw new NotImplementedException();
        }

        public bool ReceiveShadows()
        {
            throw new NotImplementedException();
        }

        public void SetReceiveShadows(bool newVal)
        {
            throw new NotImplementedException();
        }

        public void SetPropertiesFrom(ICadDbEntity entity, bool doSubentities = true)
        {
            throw new NotImplementedException();
        }

        public bool IsPlanar()
        {
            throw new NotImplementedException();
        }

        public void GetPlane(CadPlane plane, Planarity planarity)
        {
            throw new NotImplementedException();
        }

        public void SetDatabaseDefaults()
        {
            throw new NotImplementedException();
        }

        public void SetDatabaseDefaults(CadDatabaseCookie database)
        {
            throw new NotImplementedException();
        }

        #endregion

        public DbExtents GetGeomExtents()
        {
            return DbEntityController.GetGeomExtents();
        }

        public CadPoint3D[] GetGripPoints()
        {
            return DbEntityController.GetGripPoints();
        }

        public CadPoint3D[] GetOsnapPoints(
            OsnapMode osnapMode,
            GsMarker gsSelectionMark,
            CadPoint3D pickPoint,
            CadPoint3D lastPoint,
            CadMatrix3D viewXform)
        {
            return DbEntityController.GetOsnapPoints(osnapMode, gsSelectionMark, pickPoint, lastPoint, viewXform);
        }

        public void MoveGripPointsAt(int[] indices, CadVector3D offset)
        {
            // A null array is rejected here before the controller is touched.
            Guard.ThrowIf.Argument.IsNull(indices, nameof(indices));
            DbEntityController.MoveGripPointsAt(indices, offset);
        }

        #region Implementation IDbObjectReadOnly

        /// <summary>
        /// Forwards the flag unchanged; the default of true marks the graphics as modified.
        /// </summary>
        public void RecordGraphicsModified(bool graphicsModified = true)
        {
            DbEntityController.RecordGraphicsModified(graphicsModified);
        }

        public bool IsPersistent => throw new NotImplementedException();

        public ObjectId ObjectId => DbEntityController.ObjectId;

        #endregion

        #region Implementation IGiDrawable

        public DrawableType DrawableType => throw new NotImplementedException();

        public IGsNode GsNode { get => throw new NotImplementedException(); set => throw new NotImplementedException(); }

        public int SetAttributes(IGiDrawableTraits traits)
        {
            throw new NotImplementedException();
        }

        public bool WorldDraw(IGiWorldDraw worldDraw)
        {
            throw new NotImplementedException();
        }

        public void ViewportDraw(IGiViewportDraw viewportDraw)
        {
            throw new NotImplementedException();
        }

        public ushort ViewportDrawLogicalFlags(IGiViewportDraw viewportDraw)
        {
            throw new NotImplementedException();
        }

        #endregion

        public ObjectId OwnerId() => DbEntityController.OwnerId();

        public DbHandle Handle() => throw new NotImplementedException();

        public CadDatabaseCookie GetDatabase() => DbEntityController.GetDatabase();

        public ObjectId ExtensionDictionary() => throw new NotImplementedException();

        public bool IsEraseStatusToggled() => throw new NotImplementedException();

        public bool IsErased() => DbEntityController.IsErased();

        public bool IsReadEnabled() => throw new NotImplementedException();

        public bool IsWriteEnabled() => throw new NotImplementedException();

        public bool IsNotifyEnabled() => throw new NotImplementedException();

        public bool IsModified() => throw new NotImplementedException();

        public bool IsModifiedXData() => throw new NotImplementedException();

        public bool IsModifiedGraphics() => throw new NotImplementedException();

        public bool IsNewObject() => throw new NotImplementedException();

        public bool IsNotifying() => throw new NotImplementedException();

        public bool IsUndoing() => throw new NotImplementedException();

        public bool IsCanceling() => throw new NotImplementedException();

        public bool IsReallyClosing() => throw new NotImplementedException();

        public bool IsTransactionResident() => throw new NotImplementedException();

        public bool IsAProxy() => DbEntityController.IsAProxy();

        public void AssertReadEnabled() => DbEntityController.AssertReadEnabled();

        public void AssertNotifyEnabled() => throw new NotImplementedException();

        public bool HasPersistentReactor(ObjectId objId) => throw new NotImplementedException();

        public IDbObjectReactor[] Reactors() => throw new NotImplementedException();

        public bool IsAcDbObjectIdsInFlux() => throw new NotImplementedException();

        public void AssertWriteEnabled(
            bool autoUndo = true,
            bool recordModified = true)
        {
            DbEntityController.AssertWriteEnabled(autoUndo, recordModified);
        }

        /// <summary>
        /// The cookie is built from the controller, so this throws while no controller is assigned;
        /// the caller owns the returned cookie.
        /// </summary>
        public UndoRecordingCookie DisableUndoRecording() => new (DbEntityController);

        public IDbFiler UndoFiler() => throw new NotImplementedException();

        public void SetOdDbObjectIdsInFlux() => throw new NotImplementedException();

        public bool HasSaveVersionOverride() => throw new NotImplementedException();

        public void SetHasSaveVersionOverride(bool bSetIt) => throw new NotImplementedException();

        /// <summary>
        /// Bundles the seven services the entity constructor reads. Its constructor is internal, so
        /// only this assembly can create one, and it rejects any null service before storing it.
        /// </summary>
        internal sealed class CadContext : ICadContext
        {
            internal CadContext(
                [NotNull] IDbObjectDeserializationNotifier deserializationNotifier,
                [NotNull] MTextCreator mTextCreator,
                [NotNull] IOpenCadObjectService openCadObjectService,
                [NotNull] IDocManager docManager,
                [NotNull] IMc3DPartsManipulator partsManipulator,
                [NotNull] ICadDatabaseProviderInternal databaseProvider,
                [NotNull] IMcFlattenService flattenService)
            {
                // All seven services are checked before any property is set, so a rejected
                // argument leaves no partly filled context.
                Guard.ThrowIf.Argument.IsNull(flattenService, nameof(flattenService));
                Guard.ThrowIf.Argument.IsNull(deserializationNotifier, nameof(deserializationNotifier));
                Guard.ThrowIf.Argument.IsNull(mTextCreator, nameof(mTextCreator));
                Guard.ThrowIf.Argument.IsNull(openCadObjectService, nameof(openCadObjectService));
                Guard.ThrowIf.Argument.IsNull(docManager, nameof(docManager));
                Guard.ThrowIf.Argument.IsNull(partsManipulator, nameof(partsManipulator));
                Guard.ThrowIf.Argument.IsNull(databaseProvider, nameof(databaseProvider));
                DeserializationNotifier = deserializationNotifier;
                MTextCreator = mTextCreator;
                OpenCadObjectService = openCadObjectService;
                DocManager = docManager;
                PartsManipulator = partsManipulator;
                DatabaseProvider = databaseProvider;
                FlattenService = flattenService;
            }

            [NotNull]
            internal IDbObjectDeserializationNotifier DeserializationNotifier { get; }

            [NotNull]
            internal MTextCreator MTextCreator { get; }

            [NotNull]
            internal IOpenCadObjectService OpenCadObjectService { get; }

            [NotNull]
            internal IDocManager DocManager { get; }

            [NotNull]
            internal IMc3DPartsManipulator PartsManipulator { get; }

            [NotNull]
            internal ICadDatabaseProviderInternal DatabaseProvider { get; }

            [NotNull]
            internal IMcFlattenService FlattenService { get; }
        }

        /// <summary>
        /// A ref struct, so it lives only on the stack and cannot be captured or stored in a field.
        /// Wrappers use it with a using declaration, which calls its public Dispose at the end of
        /// the enclosing try block.
        /// </summary>
        private ref struct CadServiceController
        {
            /// <summary>
            /// Built once in the constructor and handed out unchanged by GetGraphicController, so
            /// invalidation and the hook in one wrapper share the same service wrappers.
            /// </summary>
            private readonly GraphicController _graphicController;

            public CadServiceController(
                [NotNull] IMTextCreator mTextCreator,
                [NotNull] IDocManager docManager,
                [NotNull] ICadDatabaseProviderInternal databaseProvider,
                [NotNull] IOpenCadObjectService openCadObjectService,
                [NotNull] IMc3DPartsManipulator partsManipulator,
                [NotNull] IMcFlattenService flattenService)
            {
                // Each service is checked again here even though CadContext already rejected
                // nulls, because this constructor can be reached independently of CadContext.
                Guard.ThrowIf.Argument.IsNull(mTextCreator, nameof(mTextCreator));
                Guard.ThrowIf.Argument.IsNull(flattenService, nameof(flattenService));
                Guard.ThrowIf.Argument.IsNull(partsManipulator, nameof(partsManipulator));
                Guard.ThrowIf.Argument.IsNull(openCadObjectService, nameof(openCadObjectService));
                Guard.ThrowIf.Argument.IsNull(databaseProvider, nameof(databaseProvider));
                Guard.ThrowIf.Argument.IsNull(docManager, nameof(docManager));

                // Wraps each raw service in its adapter. The doc manager adapter gets a true flag,
                // and the open-object service gets EmptyLogger.Instance. The MText creator is
                // passed through unwrapped.
                _graphicController = new(
                    mTextCreator,
                    new DocManager(docManager, true),
                    new CadDatabaseProvider(databaseProvider),
                    new OpenCadObjectService(openCadObjectService, EmptyLogger.Instance),
                    new Mc3DPartsManipulator(partsManipulator),
                    new McFlattenService(flattenService));
            }

            /// <summary>
            /// Returns the same instance on every call; callers must not keep it past the enclosing
            /// using scope.
            /// </summary>
            public GraphicController GetGraphicController()
            {
                return _graphicController;
            }

            /// <summary>
            /// Disposes five members of the graphic controller in this order. The MText creator is
            /// left alone here; its cookies are released only by DisposeInternal.
            /// </summary>
            public void Dispose()
            {
                _graphicController.DatabaseProvider.Dispose();
                _graphicController.OpenCadObjectService.Dispose();
                _graphicController.FlattenService.Dispose();
                _graphicController.PartsManipulator.Dispose();
                _graphicController.DatabaseOpener.Dispose();
            }
        }

        #region Implementation

        /// <summary>
        /// A new set of service wrappers is built on every call, so every wrapper that creates one
        /// also disposes it within its own call.
        /// </summary>
        private CadServiceController CreateServiceController()
        {
            return new(_mTextCreator,
                _docManager,
                _databaseProvider,
                _openCadObjectService,
                _partsManipulator,
                _flattenService);
        }

        /// <summary>
        /// The subclass decides whether invalidation is needed; when it answers false,
        /// InvalidateGraphicParts is skipped and the controller goes unused.
        /// </summary>
        private void InvalidateGraphicPartsIfNeed(GraphicController graphicController)
        {
            if (DoNeedInvalidateGraphicParts())
            {
                InvalidateGraphicParts(graphicController);
            }
        }

        /// <summary>
        /// Builds and disposes a service controller even when no invalidation turns out to be
        /// needed. It is used by wrappers whose hook takes no GraphicController.
        /// </summary>
        private void InvalidateGraphicPartsIfNeed()
        {
            using var controller = CreateServiceController();
            InvalidateGraphicPartsIfNeed(controller.GetGraphicController());
        }

        /// <summary>
        /// Like every wrapper here, it returns a fallback after a handled exception: DrawableNone
        /// in this case.
        /// </summary>
        internal DrawableAttributes SubSetAttributesInternal()
        {
            try
            {
                InvalidateGraphicPartsIfNeed();
                return SubSetAttributes();
            }
            catch (Exception ex)
            {
                // OnUnhandledException decides the outcome. When it returns false, the bare throw
                // rethrows the original exception with its stack trace; when it returns true, the
                // wrapper carries on to its fallback.
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }

                return DrawableAttributes.DrawableNone;
            }
        }

        /// <summary>
        /// One service controller serves both invalidation and drawing. For example, if
        /// DoNeedInvalidateGraphicParts returns true, InvalidateGraphicParts and then SubWorldDraw
        /// receive the same GraphicController, and both finish before the wrappers are disposed.
        /// </summary>
        internal bool SubWorldDrawInternal([NotNull] IGiWorldDraw giWorldDraw)
        {
            // The null check sits before the try, so a null argument is never routed to
            // OnUnhandledException; the same holds for every guarded wrapper below.
            Guard.ThrowIf.Argument.IsNull(giWorldDraw, nameof(giWorldDraw));

            try
            {
                // Created inside the try, so a failure while building the service wrappers is also
                // handed to OnUnhandledException.
                using var controller = CreateServiceController();
                var graphicController = controller.GetGraphicController();
                InvalidateGraphicPartsIfNeed(graphicController);
                return SubWorldDraw(giWorldDraw, graphicController);
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }

                return false;
            }
        }

        /// <summary>
        /// Uses the parameterless invalidation, because the marker hook takes no GraphicController.
        /// </summary>
        internal void SubSetSelectionMarkersToWorldInternal([NotNull] IGsMarkerController gsMarkerController)
        {
            Guard.ThrowIf.Argument.IsNull(gsMarkerController, nameof(gsMarkerController));

            try
            {
                InvalidateGraphicPartsIfNeed();
                SubSetSelectionMarkersToWorld(gsMarkerController);
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }
            }
        }

        internal void SubViewportDrawInternal([NotNull] IGiViewportDraw giViewportDraw, ViewProps viewProps)
        {
            Guard.ThrowIf.Argument.IsNull(giViewportDraw, nameof(giViewportDraw));

            try
            {
                using var controller = CreateServiceController();
                var graphicController = controller.GetGraphicController();
                InvalidateGraphicPartsIfNeed(graphicController);
                SubViewportDraw(giViewportDraw, viewProps, graphicController);
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }
            }
        }

        internal void SubSetSelectionMarkersToViewportInternal([NotNull] IGsMarkerController gsMarkerController)
        {
            Guard.ThrowIf.Argument.IsNull(gsMarkerController, nameof(gsMarkerController));

            try
            {
                InvalidateGraphicPartsIfNeed();
                SubSetSelectionMarkersToViewport(gsMarkerController);
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Invalidation runs before the fields are read, so any refresh happens against the state
        /// from before loading.
        /// </summary>
        internal void DwgInFieldsInternal([NotNull] IDbFiler filer)
        {
            Guard.ThrowIf.Argument.IsNull(filer, nameof(filer));

            try
            {
                InvalidateGraphicPartsIfNeed();
                DwgInFields(filer);
                // Reached only when DwgInFields returns normally; if it throws, the notifier is
                // never told about this entity.
                _deserializationNotifier.NotifyDeserialized(this);
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Writes go through the same invalidation step as reads but send no notification.
        /// </summary>
        internal void DwgOutFieldsInternal([NotNull] IDbFiler filer)
        {
            Guard.ThrowIf.Argument.IsNull(filer, nameof(filer));

            try
            {
                InvalidateGraphicPartsIfNeed();
                DwgOutFields(filer);
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }
            }
        }

        internal void DxfInFieldsInternal([NotNull] IDbFiler filer)
        {
            Guard.ThrowIf.Argument.IsNull(filer, nameof(filer));

            try
            {
                InvalidateGraphicPartsIfNeed();
                DxfInFields(filer);
                // Same rule as the DWG path: the notifier is told only after DxfInFields completes
                // without an exception.
                _deserializationNotifier.NotifyDeserialized(this);
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }
            }
        }

        internal void DxfOutFieldsInternal([NotNull] IDbFiler filer)
        {
            Guard.ThrowIf.Argument.IsNull(filer, nameof(filer));

            try
            {
                InvalidateGraphicPartsIfNeed();
                DxfOutFields(filer);
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Nothing is returned, so a handled exception simply ends the call.
        /// </summary>
        internal void SubEraseInternal(bool erasing)
        {
            try
            {
                InvalidateGraphicPartsIfNeed();
                SubErase(erasing);
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns false after a handled exception, which may differ from what PreErase would have
        /// answered.
        /// </summary>
        internal bool PreEraseInternal(bool erasing)
        {
            try
            {
                InvalidateGraphicPartsIfNeed();
                return PreErase(erasing);
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }

                return false;
            }
        }

        /// <summary>
        /// The source must be a CadDbEntityBase. The cast happens inside the try, so a source of
        /// any other type ends up at OnUnhandledException as a cast failure.
        /// </summary>
        internal void CopyFromInternal([NotNull] ICadDbObject obj)
        {
            Guard.ThrowIf.Argument.IsNull(obj, nameof(obj));

            try
            {
                // The target is refreshed first and the source second, each only if it reports a
                // need, and both happen before CopyFrom reads the source.
                InvalidateGraphicPartsIfNeed();
                ((CadDbEntityBase)obj).InvalidateGraphicPartsIfNeed();
                CopyFrom(obj);
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Uses the parameterless invalidation, so it builds a service controller only for the
        /// refresh check; the transform hook itself gets none.
        /// </summary>
        internal void SubTransformByInternal(CadMatrix3D viewXform)
        {
            try
            {
                InvalidateGraphicPartsIfNeed();
                SubTransformBy(viewXform);
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Must not return null; both the hook contract and the fallback keep that rule.
        /// </summary>
        [NotNull]
        internal CadPoint3D[] SubGetGripPointsInternal()
        {
            try
            {
                using var controller = CreateServiceController();
                var graphicController = controller.GetGraphicController();
                InvalidateGraphicPartsIfNeed(graphicController);
                return SubGetGripPoints(graphicController);
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }

                // Array.Empty returns a shared zero-length array, so a handled failure allocates
                // nothing and the host sees no grip points.
                return Array.Empty<CadPoint3D>();
            }
        }

        /// <summary>
        /// The four view arguments pass straight through to the hook; a handled failure yields an
        /// empty grip-data array.
        /// </summary>
        [ItemNotNull]
        [NotNull]
        internal ICustomGripData[] SubGetCustomGripPointsInternal(
            double viewUnitSize,
            int gripSize,
            CadVector3D viewDirection,
            int bitFlags)
        {
            try
            {
                using var controller = CreateServiceController();
                var graphicController = controller.GetGraphicController();
                InvalidateGraphicPartsIfNeed(graphicController);
                return SubGetCustomGripPoints(graphicController, viewUnitSize, gripSize, viewDirection, bitFlags);
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }

                return Array.Empty<ICustomGripData>();
            }
        }

        /// <summary>
        /// The grip-data move runs under a service controller, unlike the index-based overload
        /// below.
        /// </summary>
        internal void SubMoveGripPointsAtInternal(
            [NotNull] [ItemNotNull] ICustomGripData[] gripAppData,
            CadVector3D offset,
            int bitFlags)
        {
            Guard.ThrowIf.Argument.IsNull(gripAppData, nameof(gripAppData));

            try
            {
                using var controller = CreateServiceController();
                var graphicController = controller.GetGraphicController();
                InvalidateGraphicPartsIfNeed(graphicController);
                SubMoveGripPointsAt(graphicController, gripAppData, offset, bitFlags);
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// The index-based move rejects a null array before the try and runs its hook without a
        /// GraphicController.
        /// </summary>
        internal void SubMoveGripPointsAtInternal([NotNull] int[] indices, CadVector3D offset)
        {
            Guard.ThrowIf.Argument.IsNull(indices, nameof(indices));

            try
            {
                InvalidateGraphicPartsIfNeed();
                SubMoveGripPointsAt(indices, offset);
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Marked CanBeNull because the hook may return null; the fallback after a handled
        /// exception is DbExtents.Zero rather than null.
        /// </summary>
        [CanBeNull]
        internal DbExtents SubGetGeomExtentsInternal()
        {
            try
            {
                using var controller = CreateServiceController();
                var graphicController = controller.GetGraphicController();
                InvalidateGraphicPartsIfNeed(graphicController);
                return SubGetGeomExtents(graphicController);
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }

                // Gives the host zero extents instead of null after a handled failure.
                return DbExtents.Zero;
            }
        }

        /// <summary>
        /// All five snap arguments pass straight through; a handled failure returns no snap points.
        /// </summary>
        [NotNull]
        internal CadPoint3D[] SubGetOsnapPointsInternal(
            OsnapMode osnapMode,
            GsMarker gsSelectionMark,
            CadPoint3D pickPoint,
            CadPoint3D lastPoint,
            CadMatrix3D viewXform)
        {
            try
            {
                using var controller = CreateServiceController();
                var graphicController = controller.GetGraphicController();
                InvalidateGraphicPartsIfNeed(graphicController);
                return SubGetOsnapPoints(graphicController, osnapMode, gsSelectionMark, pickPoint, lastPoint, viewXform);
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }

                return Array.Empty<CadPoint3D>();
            }
        }

        /// <summary>
        /// Unpacks the hook's result into separate out parameters for the host and guarantees that
        /// none of the three array outputs is null.
        /// </summary>
        internal bool SubGetDynamicUCSPEInternal(
            out CadPlane[] planes,
            out CadPoint3D[] vertices,
            out int[] indices,
            out double distToEdge,
            out double objWidth,
            out double objHeight,
            CadPlane viewPlane)
        {
            try
            {
                InvalidateGraphicPartsIfNeed();
                // The hook's boolean return is kept apart from the data and returned as the method
                // result.
                var result = SubGetDynamicUCSPE(out var dynamicUcspeResult, viewPlane);
                // Each array field falls back to an empty array when null. For example, a result
                // with Planes null, four Vertices and Indices null gives planes of length 0,
                // vertices of length 4 and indices of length 0.
                planes = dynamicUcspeResult.Planes ?? Array.Empty<CadPlane>();
                vertices = dynamicUcspeResult.Vertices ?? Array.Empty<CadPoint3D>();
                indices = dynamicUcspeResult.Indices ?? Array.Empty<int>();
                distToEdge = dynamicUcspeResult.DistToEdge;
                objWidth = dynamicUcspeResult.ObjWidth;
                objHeight = dynamicUcspeResult.ObjHeight;
                return result;
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }

                // C# requires every out parameter to be assigned before a non-throwing return, so
                // the handled path sets empty arrays and zero numbers along with false.
                planes = Array.Empty<CadPlane>();
                vertices = Array.Empty<CadPoint3D>();
                indices = Array.Empty<int>();
                distToEdge = default;
                objWidth = default;
                objHeight = default;
                return false;
            }
        }

        /// <summary>
        /// Must not return null or contain null paths; a handled failure returns an empty array.
        /// </summary>
        [NotNull]
        [ItemNotNull]
        internal FullSubentityPath[] SubGetSubentityPathsAtGsMarkerInternal(
            SubentityType type,
            GsMarker gsMark,
            CadPoint3D pickPoint,
            CadMatrix3D xform)
        {
            try
            {
                InvalidateGraphicPartsIfNeed();
                return SubGetSubentityPathsAtGsMarker(type, gsMark, pickPoint, xform);
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }

                return Array.Empty<FullSubentityPath>();
            }
        }

        /// <summary>
        /// The path is checked for null before the try; a handled failure yields no markers.
        /// </summary>
        [NotNull]
        internal GsMarker[] SubGetGsMarkersAtSubentityPathInternal(
            [NotNull] FullSubentityPath fullSubentityPath)
        {
            Guard.ThrowIf.Argument.IsNull(fullSubentityPath, nameof(fullSubentityPath));

            try
            {
                InvalidateGraphicPartsIfNeed();
                return SubGetGsMarkersAtSubentityPath(fullSubentityPath);
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }

                return Array.Empty<GsMarker>();
            }
        }

        /// <summary>
        /// The array is checked for null only as a whole; its items are passed to the hook as they
        /// are.
        /// </summary>
        internal void SubTransformSubentityPathsByInternal(
            [NotNull] [ItemNotNull] FullSubentityPath[] fullSubentityPaths,
            CadMatrix3D xform)
        {
            Guard.ThrowIf.Argument.IsNull(fullSubentityPaths, nameof(fullSubentityPaths));

            try
            {
                InvalidateGraphicPartsIfNeed();
                SubTransformSubentityPathsBy(fullSubentityPaths, xform);
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// As with the whole-entity extents, the fallback here is DbExtents.Zero, not null.
        /// </summary>
        [CanBeNull]
        internal DbExtents SubGetSubentityPathGeomExtentsInternal([NotNull] FullSubentityPath fullSubentityPath)
        {
            Guard.ThrowIf.Argument.IsNull(fullSubentityPath, nameof(fullSubentityPath));

            try
            {
                InvalidateGraphicPartsIfNeed();
                return SubGetSubentityPathGeomExtents(fullSubentityPath);
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }

                return DbExtents.Zero;
            }
        }

        /// <summary>
        /// Asked by the host through CadDbEntityDelegates when a view changes: the entity wants a
        /// regen while its graphic parts need to be invalidated. A handled failure answers no.
        /// </summary>
        internal bool WantRegenInternal(ViewProps viewProps)
        {
            try
            {
                return DoNeedInvalidateGraphicParts();
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }

                return false;
            }
        }

        /// <summary>
        /// Drag status runs under a service controller shared by invalidation and the hook, and the
        /// controller is disposed when the call ends.
        /// </summary>
        internal void DragStatusInternal(EntityDragStatus entityDragStatus)
        {
            try
            {
                using var controller = CreateServiceController();
                var graphicController = controller.GetGraphicController();
                InvalidateGraphicPartsIfNeed(graphicController);
                DragStatus(graphicController, entityDragStatus);
            }
            catch (Exception ex)
            {
                if (!CadApplication.OnUnhandledException(this, ex))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Apart from the null check, this has no exception handler and no invalidation step,
        /// unlike the other internal wrappers.
        /// </summary>
        internal void OnSetLayerInternal([NotNull] string layerName, bool doSubEntities, bool allowHiddenLayer)
        {
            Guard.ThrowIf.Argument.IsNull(layerName, nameof(layerName));
            OnSetLayer(layerName, doSubEntities, allowHiddenLayer);
        }

        #endregion

        #region IDisposable Support

        /// <summary>
        /// Releases only the MText cookies; the injected services and the controller are left
        /// untouched.
        /// </summary>
        public void DisposeInternal()
        {
            if (_isDisposed) return;
            // The flag is set before the loop, so if a cookie's Dispose throws, the cookies after
            // it are skipped and later calls return at once.
            _isDisposed = true;

            // Disposes every cookie the creator lists at this moment; the collection itself is not
            // cleared here.
            foreach (var mtextCookie in _mTextCreator.Cookies)
            {
                mtextCookie.Dispose();
            }
        }

        #endregion
    }
}
