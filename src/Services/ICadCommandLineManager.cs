/*
 * Public command-line service that sends strings for execution, asks whether sending is possible,
 * and requests an interrupt for one database.
 */
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;
using System.Threading.Tasks;

#nullable enable
namespace Galmeria.CadInterop.Services
{
  [PublicAPI]
  public interface ICadCommandLineManager
  {
    /// <summary>
    /// Success comes back as a bool; activate and echoString default to true, and wrapUpInactiveDoc
    /// defaults to false.
    /// </summary>
    bool TrySendStringToExecute(
      [NotNull] string @string,
      bool activate = true,
      bool wrapUpInactiveDoc = false,
      bool echoString = true);

    [MustUseReturnValue]
    bool CanSendStringToExecute();

    Task TryInterruptAsync([NotNull] CadDatabaseId databaseId);
  }
}
