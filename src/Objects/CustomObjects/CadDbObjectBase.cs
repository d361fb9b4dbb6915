/*
 * Abstract base for custom database objects. Derived types implement the filing, erase and copy
 * hooks. The internal wrappers call those hooks, send their exceptions to
 * CadApplication.OnUnhandledException, and report deserialization after a successful read. Most
 * state and lifetime calls go to DbObjectController, which internal code assigns after
 * construction and which must be set before those members are used.
 */
using System;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.ParametricModeling;
using Galmeria.CadInterop.Reactors.ObjectReactors;
using Galmeria.CadInterop.Services;
using Nanosoft.Common.CodeConventions.Attributes;
using Guard;
using Nanosoft.Scaffolding;

namespace Galmeria.CadInterop.Objects.CustomObjects
{
    [PublicAPI]
    public abstract partial class CadDbObjectBase :
        ICustomDbObject,
        ICadDbObjectInternal
    {
        /// <summary>
        /// Context passed to derived constructors, carrying the deserialization notifier. Its
        /// constructor is internal, so only this assembly can create one.
        /// </summary>
        internal sealed class CadContext : ICadContext
        {
            internal CadContext(
                [NotNull] IDbObjectDeserializationNotifier deserializationNotifier)
            {
                Guard.ThrowIf.Argument.IsNull(deserializationNotifier, nameof(deserializationNotifier));
                DeserializationNotifier = deserializationNotifier;
            }

            [NotNull]
            internal IDbObjectDeserializationNotifier DeserializationNotifier { get; }
        }
        
        /// <summary>
        /// Null until DbObjectController is assigned; the getter throws while it is null.
        /// </summary>
        [CanBeNull]
        private IDbObjectController _dbObjectController;
        /// <summary>
        /// Taken from the construction context; it is told each time an in-filing hook finishes
        /// without throwing.
        /// </summary>
        [NotNull]
        private readonly IDbObjectDeserializationNotifier _deserializationNotifier;

        [NotNull]
        internal IDbObjectController DbObjectController
        {
            // Throws NullReferenceException until assigned, so members that go through it, such as
            // Close, Erase and ObjectId, cannot be used from a derived constructor.
            get => _dbObjectController ?? throw new NullReferenceException(nameof(_dbObjectController));
            set => _dbObjectController = value;
        }
        /// <summary>
        /// These explicit interface members, and the ones that follow, read or report open state
        /// through the controller, so they need it assigned too.
        /// </summary>
        INativeObjectWrapper INativeObjectHolder.NativeObject => DbObjectController.NativeObject;
        bool ICadDbObjectInternal.IsOpen => DbObjectController.IsOpen;
        int ICadDbObjectInternal.OpenCount => DbObjectController.OpenCount;
        void ICadDbObjectInternal.WasOpened() => DbObjectController.WasOpened();

        /// <summary>
        /// The context is expected to be a CadContext and is returned by ThrowIfMismatchContext as
        /// that type; only its notifier is kept.
        /// </summary>
        protected CadDbObjectBase([NotNull] ICadContext context)
        {
            Guard.ThrowIf.Argument.IsNull(context, nameof(context));
            var cadContext = context.ThrowIfMismatchContext<CadContext>();

            _deserializationNotifier = cadContext.DeserializationNotifier;
        }

        /// <summary>
        /// Hooks that derived classes implement. The Internal wrappers below call them and catch
        /// what they throw.
        /// </summary>
        protected abstract void DwgInFields([NotNull] IDbFiler filer);
        protected abstract void DwgOutFields([NotNull] IDbFiler filer);
        protected abstract void DxfInFields([NotNull] IDbFiler filer);
        protected abstract void DxfOutFields([NotNull] IDbFiler filer);
        protected abstract void SubErase(bool erasing);
        protected abstract bool PreErase(bool erasing);
        protected abstract void CopyFrom([NotNull] ICadDbObject obj);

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

        /// <summary>
        /// The notifier runs only after DwgInFields returns normally. If the handler swallows an
        /// exception, no notification is sent.
        /// </summary>
        internal void DwgInFieldsInternal([NotNull] IDbFiler filer)
        {
            try
            {
                DwgInFields(filer);
                _deserializationNotifier.NotifyDeserialized(this);
            }
            catch (Exception e)
            {
                if (!CadApplication.OnUnhandledException(this, e))
                    throw;
            }
        }

        /// <summary>
        /// Writing sends no notification; exceptions are either swallowed by the handler or
        /// rethrown.
        /// </summary>
        internal void DwgOutFieldsInternal([NotNull] IDbFiler filer)
        {
            try
            {
                DwgOutFields(filer);
            }
            catch (Exception e)
            {
                if (!CadApplication.OnUnhandledException(this, e))
                    throw;
            }
        }

        /// <summary>
        /// Same pattern as DwgInFieldsInternal: notify only after a successful read.
        /// </summary>
        internal void DxfInFieldsInternal([NotNull] IDbFiler filer)
        {
            try
            {
                DxfInFields(filer);
                _deserializationNotifier.NotifyDeserialized(this);
            }
            catch (Exception e)
            {
                if (!CadApplication.OnUnhandledException(this, e))
                    throw;
            }
        }

        internal void DxfOutFieldsInternal([NotNull] IDbFiler filer)
        {
            try
            {
                DxfOutFields(filer);
            }
            catch (Exception e)
            {
                if (!CadApplication.OnUnhandledException(this, e))
                    throw;
            }
        }

        internal void SubEraseInternal(bool erasing)
        {
            try
            {
                SubErase(erasing);
            }
            catch (Exception e)
            {
                if (!CadApplication.OnUnhandledException(this, e))
                    throw;
            }
        }

        /// <summary>
        /// When the handler swallows an exception, PreErase is reported as false.
        /// </summary>
        internal bool PreEraseInternal(bool erasing)
        {
            try
            {
                return PreErase(erasing);
            }
            catch (Exception e)
            {
                if (!CadApplication.OnUnhandledException(this, e))
                    throw;

                return false;
            }
        }

        /// <summary>
        /// Handled exceptions are swallowed, so the copy may stop partway with no error reaching
        /// the caller.
        /// </summary>
        internal void CopyFromInternal([NotNull] ICadDbObject obj)
        {
            try
            {
                CopyFrom(obj);
            }
            catch (Exception e)
            {
                if (!CadApplication.OnUnhandledException(this, e))
                    throw;
            }
        }

        public void UpgradeOpen()
        {
            throw new NotImplementedException();
        }

        public void DowngradeOpen()
        {
            throw new NotImplementedException();
        }

        public void Close()
        {
            DbObjectController.Close();
        }

        /// <summary>
        /// With the default true the object is marked erased; the flag is forwarded unchanged to
        /// the controller.
        /// </summary>
        public void Erase(bool erasing = true)
        {
            DbObjectController.Erase(erasing);
        }

        public void HandOverTo(ICadDbObject newObject, bool keepXData = true, bool keepExtDict = true)
        {
            throw new NotImplementedException();
        }

        public void SwapIdWith(ObjectId otherId, bool swapXData = false, bool swapExtDict = false)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Read through the controller on every access; nothing is cached in this object.
        /// </summary>
        public ObjectId ObjectId => DbObjectController.ObjectId;

        public CadDatabaseCookie GetDatabase()
        {
            return DbObjectController.GetDatabase();
        }

        public ObjectId OwnerId()
        {
            return DbObjectController.OwnerId();
        }

        public DbHandle Handle()
        {
            throw new NotImplementedException();
        }

        public ObjectId ExtensionDictionary()
        {
            throw new NotImplementedException();
        }

        public bool IsEraseStatusToggled()
        {
            throw new NotImplementedException();
        }

        public bool IsErased()
        {
            return DbObjectController.IsErased();
        }

        public bool IsReadEnabled()
        {
            throw new NotImplementedException();
        }

        public bool IsWriteEnabled()
        {
            throw new NotImplementedException();
        }

        public bool IsNotifyEnabled()
        {
            throw new NotImplementedException();
        }

        public bool IsModified()
        {
            throw new NotImplementedException();
        }

        public bool IsModifiedXData()
        {
            throw new NotImplementedException();
        }

        public bool IsModifiedGraphics()
        {
            throw new NotImplementedException();
        }

        public bool IsNewObject()
        {
            throw new NotImplementedException();
        }

        public bool IsNotifying()
        {
            throw new NotImplementedException();
        }

        public bool IsUndoing()
        {
            throw new NotImplementedException();
        }

        public bool IsCanceling()
        {
            throw new NotImplementedException();
        }

        public bool IsReallyClosing()
        {
            throw new NotImplementedException();
        }

        public bool IsTransactionResident()
        {
            throw new NotImplementedException();
        }

        public bool IsAProxy()
        {
            throw new NotImplementedException();
        }

        public void AssertReadEnabled()
        {
            DbObjectController.AssertReadEnabled();
        }

        public void AssertNotifyEnabled()
        {
            throw new NotImplementedException();
        }

        public bool HasPersistentReactor(ObjectId objId)
        {
            throw new NotImplementedException();
        }

        public IDbObjectReactor[] Reactors()
        {
            throw new NotImplementedException();
        }

        public bool IsAcDbObjectIdsInFlux()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Both flags default to true and go to the controller unchanged.
        /// </summary>
        public void AssertWriteEnabled(bool autoUndo = true, bool recordModified = true)
        {
            DbObjectController.AssertWriteEnabled(autoUndo, recordModified);
        }

        public UndoRecordingCookie DisableUndoRecording()
        {
            // The returned cookie is built on the current controller, so the controller must be
            // set first.
            return new UndoRecordingCookie(DbObjectController);
        }

        public IDbFiler UndoFiler()
        {
            throw new NotImplementedException();
        }

        public void SetOdDbObjectIdsInFlux()
        {
            throw new NotImplementedException();
        }

        public bool HasSaveVersionOverride()
        {
            throw new NotImplementedException();
        }

        public void SetHasSaveVersionOverride(bool bSetIt)
        {
            throw new NotImplementedException();
        }
        
        public bool IsPersistent => throw new NotImplementedException();
        public DrawableType DrawableType => throw new NotImplementedException();
        
        public IGsNode GsNode
        {
            get => throw new NotImplementedException();
            set => throw new NotImplementedException();
        }
        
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
    }
}
