namespace Galmeria.CadInterop.Objects.CustomObjects;

/// <summary>
/// A custom entity of an add-in, bound to a native entity of the host.
/// </summary>
internal interface ICustomDbEntity : ICadDbEntity, INativeObjectHolder;
