/*
 * Entry contract with a single call that closes and verifies closure.
 */
namespace Galmeria.CadInterop.Objects.Primitives.Entries;

public interface ICadDbEntry
{
    void CloseAndVerifyObjectIsClosed();
}
