/*
 * Outcome of keyword input; only Cancel and Ok have negative values.
 */
using JetBrains.Annotations;

#nullable enable
namespace Galmeria.CadInterop.Services
{
  [PublicAPI]
  public enum KeyWordStatus
  {
    Cancel = -2,
    Ok = -1,
    FreeInput = 0,
    None = 1,
    Keyword = 2,
  }
}
