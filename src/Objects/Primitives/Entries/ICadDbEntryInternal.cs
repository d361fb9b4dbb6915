/*
 * Internal, disposable entry contract that exposes its primitives factory and accepts an object to
 * attach.
 */
namespace Galmeria.CadInterop.Objects.Primitives.Entries
{
	using System;
	using JetBrains.Annotations;

	[UsedImplicitly(ImplicitUseTargetFlags.Default | ImplicitUseTargetFlags.WithMembers)]
	internal interface ICadDbEntryInternal<in TObjectType> : ICadDbEntryInternal, IDisposable where TObjectType : class, ICadDbObject
	{
		[NotNull]
		ICadPrimitivesFactoryInternal CadPrimitivesFactoryInternal { get; }

		/// <summary>
		/// The argument must implement both the entry's object type and the internal object
		/// interface.
		/// </summary>
		void SetObject<TInternalObjectType>([NotNull] TInternalObjectType @object) where TInternalObjectType : class, TObjectType, ICadDbObjectInternal;
	}
}
