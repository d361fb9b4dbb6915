/*
 * Public registrar that attaches input point monitors to a document and detaches them. Unlike the
 * point-filter register, removal names the specific monitor as well as the document.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Reactors.InputPointMonitoring;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Services;

[PublicAPI]
public interface IInputPointMonitorRegister
{
    void AddInputPointMonitor(
        [NotNull]
        CadDocumentCookie cadDocument,
        [NotNull]
        IInputPointMonitor inputPointMonitor);

    void RemoveInputPointMonitor(
        [NotNull]
        CadDocumentCookie cadDocument,
        [NotNull]
        IInputPointMonitor inputPointMonitor);
}
