/*
 * Internal service that returns the CAD window handle as a native-sized integer.
 */
using JetBrains.Annotations;

#nullable enable
namespace Galmeria.CadInterop.Services
{
  internal interface ICadWindowManager
  {
    [UsedImplicitly]
    nint GetCadWindowHandler();
  }
}
