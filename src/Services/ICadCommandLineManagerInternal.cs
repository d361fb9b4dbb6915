/*
 * Internal copy of the public command-line service's send and query members, with the same
 * defaults but no interrupt method.
 */
using JetBrains.Annotations;

#nullable enable
namespace Galmeria.CadInterop.Services
{
  internal interface ICadCommandLineManagerInternal
  {
    bool TrySendStringToExecute(
      [NotNull] string @string,
      bool activate = true,
      bool wrapUpInactiveDoc = false,
      bool echoString = true);

    [MustUseReturnValue]
    bool CanSendStringToExecute();
  }
}
