using System;
using Galmeria.CadInterop.Objects.Primitives;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Reactors.ApplicationReactors;

/// <summary>Reactor for document manager events.</summary>
[PublicAPI]
public interface IDocManagerReactor : IApplicationReactor
{
    /// <summary>Called when a document has been created.</summary>
    void DocumentCreated(CadEnvironment cadEnvironment, [NotNull] CadDocumentCookie document);

    /// <summary>Called when a document is about to be destroyed.</summary>
    void DocumentToBeDestroyed(CadEnvironment cadEnvironment, [NotNull] CadDocumentCookie document);

    /// <summary>Called when a document has been destroyed.</summary>
    void DocumentDestroyed(CadEnvironment cadEnvironment, [NotNull] String fileName);

    /// <summary>Called when the lock mode of a document has changed.</summary>
    void DocumentLockModeChanged(CadEnvironment cadEnvironment, [NotNull] IDocManagerReactorController reactorController,
        [NotNull] CadDocumentCookie document, DocLockMode myPreviousMode, DocLockMode myCurrentMode, DocLockMode currentMode,
        [NotNull] String commandName);

    /// <summary>Called when a document is about to be activated.</summary>
    void DocumentToBeActivated(CadEnvironment cadEnvironment, [CanBeNull] CadDocumentCookie documentActivating);

    /// <summary>Called when a document is about to be deactivated.</summary>
    void DocumentToBeDeactivated(CadEnvironment cadEnvironment, [CanBeNull] CadDocumentCookie documentActivated);

    /// <summary>Called when document activation is enabled or disabled.</summary>
    void DocumentActivationModified(CadEnvironment cadEnvironment, Boolean activation);

    /// <summary>Called when a document has been activated.</summary>
    void DocumentActivated(CadEnvironment cadEnvironment, [CanBeNull] CadDocumentCookie document);
}
