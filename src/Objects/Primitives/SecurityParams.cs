using System;
using JetBrains.Annotations;
using Nanosoft.Common.CodeConventions.Attributes;
using ThrowIf = Guard.ThrowIf;

namespace Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// Параметры цифровой подписи.
/// </summary>
[PublicAPI]
[ValueType]
public struct SecurityParams
{
    /// <summary>
    /// Only the five certificate, comment and time-server strings are checked for null; password
    /// and provider name are stored as given and may be null.
    /// </summary>
    public SecurityParams(
        uint flags,
        string password,
        uint provType,
        string provName,
        uint algId,
        uint keyLength,
        [NotNull] string certSubject,
        [NotNull] string certIssuer,
        [NotNull] string certSerialNum,
        [NotNull] string comment,
        [NotNull] string timeServer)
    {
        // The null checks run before any field is set, so a failed check leaves no half-built
        // value behind.
        ThrowIf.Argument.IsNull(timeServer);
        ThrowIf.Argument.IsNull(comment);
        ThrowIf.Argument.IsNull(certSerialNum);
        ThrowIf.Argument.IsNull(certIssuer);
        ThrowIf.Argument.IsNull(certSubject);

        Flags = flags;
        Password = password;
        ProvType = provType;
        ProvName = provName;
        AlgId = algId;
        KeyLength = keyLength;
        CertSubject = certSubject;
        CertIssuer = certIssuer;
        CertSerialNum = certSerialNum;
        Comment = comment;
        TimeServer = timeServer;
    }

    /// <summary>
    /// Флаги.
    /// </summary>
    public uint Flags { get; }

    /// <summary>
    /// Пароль.
    /// </summary>
    public string Password { get; }

    /// <summary>
    /// Тип провайдера.
    /// </summary>
    public uint ProvType { get; }

    /// <summary>
    /// Имя провайдера.
    /// </summary>
    public string ProvName { get; }

    /// <summary>
    /// Алгоритм шифрования.
    /// </summary>
    public uint AlgId { get; }

    /// <summary>
    /// Длина ключа.
    /// </summary>
    public uint KeyLength { get; }

    /// <summary>
    /// Subject сертификата.
    /// </summary>
    [NotNull]
    public string CertSubject { get; }

    /// <summary>
    /// Издатель сертификата.
    /// </summary>
    [NotNull]
    public string CertIssuer { get; }

    /// <summary>
    /// Серийный номер сертификата.
    /// </summary>
    [NotNull]
    public string CertSerialNum { get; }

    /// <summary>
    /// Коментарий к сертификату.
    /// </summary>
    [NotNull]
    public string Comment { get; }

    /// <summary>
    /// Сервер времени.
    /// </summary>
    [NotNull]
    public string TimeServer { get; }
}
