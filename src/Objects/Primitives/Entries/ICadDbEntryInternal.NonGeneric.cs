namespace Galmeria.CadInterop.Objects.Primitives.Entries;

/// <summary>
/// The internal side of an entry whatever its object type; its members are those of the public
/// <see cref="ICadDbEntry"/>.
/// </summary>
internal interface ICadDbEntryInternal : ICadDbEntry
{
}
