namespace Galmeria.CadInterop.Objects.CustomObjects;

/// <summary>
/// A custom object of an add-in, bound to a native object of the host.
/// </summary>
internal interface ICustomDbObject : ICadDbObject, INativeObjectHolder;
