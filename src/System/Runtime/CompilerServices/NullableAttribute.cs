namespace System.Runtime.CompilerServices
{
	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.GenericParameter, AllowMultiple = false, Inherited = false)]
	#if __USE_NULLABLE_ATTRIBUTE_PUBLIC__
	public
	#else
	internal 
	#endif
		sealed partial class NullableAttribute : Attribute
	{
		public NullableAttribute(byte flags) => NullableFlags = [flags,];

		public NullableAttribute(byte[] flags) => NullableFlags = flags;
	}
}
