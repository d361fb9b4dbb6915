using JetBrains.Annotations;

namespace Galmeria.CadInterop.Services;

/// <summary>
/// Keeps a document current until disposed; disposing brings back the previous one.
/// </summary>
[PublicAPI]
public interface ICurrentDocumentCookie : IDisposable;
