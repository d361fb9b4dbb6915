/*
 * Runs an interactive drag for one database entity of type T. The constructor builds the entity at
 * once. Each Acquire method hands the controller's Drag a callback that reads the current input,
 * skips reads that did not change, and lets the caller's sampler reshape the entity. The
 * controller and native handle come through internal setters, and the controller must be set
 * before any Acquire or Append call. Exceptions in a callback go to
 * CadApplication.OnUnhandledException. Disposal deletes the native instance and closes the entity
 * only if it was appended.
 */
using System;
using System.Linq;
using System.Reflection;
using Galmeria.CadInterop.Jiging.Internal;
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Services;
using Nanosoft.Common.CodeConventions.Attributes;
using Guard;
using Nanosoft.Scaffolding;
using Nanosoft.Extensions;
using Galmeria.CadInterop.Objects.CustomObjects;

namespace Galmeria.CadInterop.Jiging
{
    [PublicAPI]
    public sealed class Jig<T> : Disposable, IJig<T>
        where T : class, ICadDbEntity
    {
        /// <summary>
        /// Receives NativeInstance on disposal so the native side can be deleted.
        /// </summary>
        [NotNull]
        private readonly DeleteJigDelegate _deleteJigDelegate;
        
        /// <summary>
        /// Null until JigController is assigned.
        /// </summary>
        [CanBeNull]
        private IJigController _jigController;
        /// <summary>
        /// Set by Append and read on disposal to decide whether the entity is closed.
        /// </summary>
        private bool _isAppended;
        private IntPtr _nativeInstance;

        /// <summary>
        /// A failure to build the entity throws here. Entity must also implement
        /// ICadDbObjectInternal, or the cast throws InvalidCastException.
        /// </summary>
        internal Jig(
            [NotNull] DeleteJigDelegate deleteJigDelegate,
            [NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal)
        {
            Guard.ThrowIf.Argument.IsNull(deleteJigDelegate, nameof(deleteJigDelegate));
            Guard.ThrowIf.Argument.IsNull(cadPrimitivesFactoryInternal, nameof(cadPrimitivesFactoryInternal));
            
            _deleteJigDelegate = deleteJigDelegate;
            Entity = CreateEntity(cadPrimitivesFactoryInternal);
            ((ICadDbObjectInternal) Entity).WasOpened();
        }

        internal IntPtr NativeInstance
        {
            get => _nativeInstance;
            set => _nativeInstance = value;
        }
        
        [NotNull]
        internal IJigController JigController
        {
            // The getter is private and throws NullReferenceException until a controller is
            // assigned, so Acquire and Append fail before any drag starts if it is missing.
            private get => _jigController ?? throw new NullReferenceException(nameof(_jigController));
            set => _jigController = value;
        }

        [NotNull]
        internal T Entity { get; }
        
        /// <summary>
        /// The native instance is deleted first. Close runs only for an entity that went through
        /// Append.
        /// </summary>
        protected override void FreeUnmanagedResources()
        {
            _deleteJigDelegate(NativeInstance);

            if (_isAppended)
                Entity.Close();
        }
        
        public DragResult AcquireAngle(
            out double angle,
            CadPoint3D basePoint,
            DragPrompt prompt,
            JigCursorType cursorType,
            UserInputControls inputControls,
            Action<T, double> sampler)
        {
            Guard.ThrowIf.Argument.IsNull(sampler, nameof(sampler));
            Guard.ThrowIf.Argument.IsNull(prompt, nameof(prompt));
            
            // JigController is read here, before the drag, to supply its AcquireAngle as the read
            // step. The out angle is the last value read, or NaN if the callback never ran.
            return AcquireInternal(out angle, basePoint, prompt, cursorType, inputControls, sampler, JigController.AcquireAngle);
        }
        
        public DragResult AcquireDistance(
            out double distance,
            CadPoint3D basePoint,
            DragPrompt prompt,
            JigCursorType cursorType,
            UserInputControls inputControls,
            Action<T, double> sampler)
        {
            Guard.ThrowIf.Argument.IsNull(sampler, nameof(sampler));
            Guard.ThrowIf.Argument.IsNull(prompt, nameof(prompt));
            
            // Same flow as AcquireAngle, with the controller's distance reader as the read step.
            return AcquireInternal(out distance, basePoint, prompt, cursorType, inputControls, sampler, JigController.AcquireDistance);
        }
        
        public DragResult AcquirePoint(
            out CadPoint3D point,
            out MonitorData monitorData,
            CadDocumentCookie document,
            DragPrompt prompt,
            JigCursorType cursorType,
            UserInputControls inputControls,
            Action<T, CadPoint3D, MonitorData> sampler)
        {
            Guard.ThrowIf.Argument.IsNull(sampler, nameof(sampler));
            Guard.ThrowIf.Argument.IsNull(prompt, nameof(prompt));

            // Starting at NaN gives the out point a value even if Drag never invokes the callback.
            var result = new CadPoint3D(double.NaN, double.NaN, double.NaN);
            var previouslyResult = result;
            var monitorDataResult = new MonitorData();

            var dragResult = JigController.Drag(prompt, cursorType, inputControls, 
                DecorateSamplerWithTryCatch(() =>
                {
                    // This overload reads the point without a base point; the other overload
                    // passes one.
                    var dragStatus = JigController.AcquirePoint(out result, out monitorDataResult, document);

                    // Repeated Normal reads of the same point return NoChange without calling the
                    // sampler. Any other status, such as a keyword or cancel, still reaches the
                    // sampler.
                    if (dragStatus == DragStatus.Normal && previouslyResult.Equals(result))
                        return DragStatus.NoChange;

                    sampler(Entity, result, monitorDataResult);
                    // Updated only after the sampler returns, so a sampler that throws leaves the
                    // previous point in place for the next comparison.
                    previouslyResult = result;
                    return dragStatus;
                }));

            // The out values are whatever the last callback stored, since the lambda writes the
            // captured locals.
            point = result;
            monitorData = monitorDataResult;
            return dragResult;
        }

        /// <summary>
        /// Differs from the overload above only in passing basePoint to the controller's point
        /// read.
        /// </summary>
        public DragResult AcquirePoint(
            out CadPoint3D point,
            out MonitorData monitorData,
            CadDocumentCookie document,
            CadPoint3D basePoint,
            DragPrompt prompt,
            JigCursorType cursorType,
            UserInputControls inputControls,
            Action<T, CadPoint3D, MonitorData> sampler)
        {
            Guard.ThrowIf.Argument.IsNull(sampler, nameof(sampler));
            Guard.ThrowIf.Argument.IsNull(prompt, nameof(prompt));

            var result = new CadPoint3D(double.NaN, double.NaN, double.NaN);
            var previouslyResult = result;
            var monitorDataResult = new MonitorData();

            var dragResult = JigController.Drag(
                prompt,
                cursorType,
                inputControls,
                DecorateSamplerWithTryCatch(() =>
                {
                    var dragStatus = JigController.AcquirePoint(out result, out monitorDataResult, basePoint, document);

                    if (dragStatus == DragStatus.Normal && previouslyResult.Equals(result))
                        return DragStatus.NoChange;

                    sampler(Entity, result, monitorDataResult);
                    previouslyResult = result;
                    return dragStatus;
                }));
            
            point = result;
            monitorData = monitorDataResult;
            return dragResult;
        }
        
        public ObjectId Append()
        {
            // The flag is set before the controller call, so disposal closes the entity even if
            // Append throws.
            _isAppended = true;
            
            return JigController.Append();
        }

        /// <summary>
        /// Shared body for the angle and distance methods: acquireFunc reads one double per
        /// callback, and the rest matches AcquirePoint.
        /// </summary>
        private DragResult AcquireInternal(
            out double value,
            CadPoint3D basePoint,
            [NotNull] DragPrompt prompt,
            JigCursorType cursorType,
            UserInputControls inputControls,
            [NotNull] Action<T, double> sampler,
            [NotNull] AcquireFunc acquireFunc)
        {
            var result = double.NaN;
            var previouslyResult = result;

            var dragResult = JigController.Drag(prompt, cursorType, inputControls,
                DecorateSamplerWithTryCatch(() =>
                {
                    var dragStatus = acquireFunc(out result, basePoint);

                    // double.Equals treats NaN as equal to NaN. A first Normal read that yields
                    // NaN therefore counts as NoChange, and the sampler is not called.
                    if (dragStatus == DragStatus.Normal && previouslyResult.Equals(result))
                        return DragStatus.NoChange;

                    sampler(Entity, result);
                    previouslyResult = result;
                    return dragStatus;
                }));

            value = result;
            return dragResult;
        }

        [NotNull, Pure]
        private static T CreateEntity([NotNull] ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal)
        {
            // Types deriving from CadDbEntityBase are built by type through the factory's
            // CreateEntity.
            if (typeof(CadDbEntityBase).IsAssignableFrom(typeof(T)))
            {
                return (T)(object)cadPrimitivesFactoryInternal.CreateEntity(typeof(T));
            }

            // For other types, reflection looks on the factory's runtime type for one public
            // instance method with no parameters whose return type fits T. No match throws the
            // Exception below; more than one match makes SingleOrDefault throw
            // InvalidOperationException.
            var cadInternalType = cadPrimitivesFactoryInternal.GetType();
            var createCadEntityMethodInfo =
                cadInternalType.GetMethods(BindingFlags.Public | BindingFlags.Instance).SingleOrDefault(m =>
                    typeof(T).IsAssignableFrom(m.ReturnType) && m.GetParameters().IsEmpty()) ??
                throw new Exception($"Failed to find {cadInternalType} method with " +
                                    $"return type {typeof(T)} and empty argument list!");

            var args = new object[] { };
            var entity = (T) createCadEntityMethodInfo.Invoke(cadPrimitivesFactoryInternal, args);
            // A factory method that returns null is rejected here rather than giving a null
            // Entity.
            Guard.ThrowIf.Argument.IsNull(entity, nameof(entity));

            return entity;
        }
        
        [NotNull, Pure]
        private static SamplerDelegate DecorateSamplerWithTryCatch([NotNull] SamplerDelegate samplerDelegate)
        {
            // Wraps the callback so every invocation goes through CallSamplerWithTryCatch.
            return () => 
                CallSamplerWithTryCatch(samplerDelegate);
        }

        [Pure]
        private static DragStatus CallSamplerWithTryCatch([NotNull] SamplerDelegate samplerDelegate)
        {
            // If the handler reports the exception as handled, this sample returns Cancel.
            // Otherwise it is rethrown with its original stack.
            try
            {
                return samplerDelegate();
            }
            catch (Exception e)
            {
                if (!CadApplication.OnUnhandledException(samplerDelegate, e))
                    throw;
                return DragStatus.Cancel;
            }
        }
        
        /// <summary>
        /// Matches the controller's angle and distance readers, so AcquireInternal can take either
        /// one.
        /// </summary>
        private delegate DragStatus AcquireFunc(out double result, CadPoint3D basePoint);
    }
}
