/*
 * Public long-transaction service: CheckOut produces a transaction id through an out parameter,
 * and CheckIn and AbortLongTransaction then take that id. Reactors and class filters are
 * registered separately.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Reactors.LongTransactions;
using JetBrains.Annotations;

#nullable enable
namespace Galmeria.CadInterop.Services
{
  [PublicAPI]
  public interface ILongTransactionManager
  {
    /// <summary>
    /// CheckOut writes both transId and errorMap through out parameters, and errorMap is annotated
    /// non-null.
    /// </summary>
    void CheckOut(
      out ObjectId transId,
      [NotNull] ObjectId[] objList,
      ObjectId toBlock,
      [NotNull] out DbIdMappingCookie errorMap,
      ObjectId lockBlkRef);

    /// <summary>
    /// keepObjs defaults to false here and in AbortLongTransaction.
    /// </summary>
    void CheckIn(
      ObjectId transId,
      [NotNull] out DbIdMappingCookie errorMap,
      bool keepObjs = false);

    void AbortLongTransaction(ObjectId transId, bool keepObjs = false);

    ObjectId CurrentLongTransactionFor([NotNull] CadDocumentCookie document);

    void AddReactor([NotNull] ILongTransactionReactor reactor);

    void RemoveReactor([NotNull] ILongTransactionReactor reactor);

    void AddClassFilter([NotNull] CadObjectDescriptor descriptor);

    bool IsFiltered([NotNull] CadObjectDescriptor descriptor);
  }
}
