using JetBrains.Annotations;

namespace Galmeria.CadInterop.Reactors.LongTransactions;

/// <summary>
/// Reactor to the long transactions of a long transaction manager.
/// </summary>
[PublicAPI]
public interface ILongTransactionReactor;
