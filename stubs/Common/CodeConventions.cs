// Stand-in for the maker's common library (code convention attributes).
namespace Nanosoft.Common.CodeConventions.Attributes;

/// <summary>The struct has a flag that tells whether it was built; check it before use.</summary>
[AttributeUsage(AttributeTargets.Struct)]
public sealed class StructShouldBeCheckedBeforeUseAttribute(string flagName) : Attribute
{
	public string FlagName { get; } = flagName;
}

/// <summary>The type has value semantics.</summary>
[AttributeUsage(AttributeTargets.Struct | AttributeTargets.Class)]
public sealed class ValueTypeAttribute : Attribute;

/// <summary>The member is for the library's own use.</summary>
[AttributeUsage(AttributeTargets.All)]
public sealed class InternalAttribute : Attribute;
