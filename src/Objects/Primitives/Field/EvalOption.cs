namespace Galmeria.CadInterop.Objects.Primitives.Field;

/// <summary>
///     The EvaluationOption flags can be OR'ed together.
/// </summary>
[PublicAPI, Flags]
public enum EvalOption
{
    /// <summary>
    /// Disable is zero, so testing for it with HasFlag is always true; compare with equality
    /// instead.
    /// </summary>
    Disable = 0x0000, //Disable auto-evaluation
    OnOpen = 0x0001, //Enable evaluation after file open
    OnSave = 0x0002, //Enable evaluation before file save
    OnPlot = 0x0004, //Enable evaluation before plot
    OnEtransmit = 0x0008, //Enable evaluation before eTransmit
    OnRegen = 0x0010, //Enable evaluation (but not updating) after regen
    OnDemand = 0x0020, //Enable dynamic update system variable & GUI enabling
    /// <summary>
    /// Automatic is 0x3F, the OR of all six On flags, so it turns on every trigger at once.
    /// </summary>
    Automatic = 0x003F //All automatic evalutations
}
