/*
 * Makes a document current through cookies from ICurrentDocumentSwitcher, keeping at most one
 * cookie undisposed at a time in a list rented from a pool. Dispose disposes the last cookie and
 * returns the list to the pool.
 */
namespace Galmeria.CadInterop.Services
{
    using Galmeria.CadInterop.Objects.Primitives;
    using JetBrains.Annotations;
    using System.Collections.Generic;

    [PublicAPI]
    public readonly ref struct CurrentDocumentSwitcher
    {
        [NotNull, ItemNotNull]
        private readonly List<ICurrentDocumentCookie> _cookies;


        [NotNull]
        private readonly ICurrentDocumentSwitcher _currentDocumentSwitcher;

        internal CurrentDocumentSwitcher([NotNull] ICurrentDocumentSwitcher currentDocumentSwitcher)
        {
            Guard.ThrowIf.Argument.IsNull(currentDocumentSwitcher, nameof(currentDocumentSwitcher));
            _currentDocumentSwitcher = currentDocumentSwitcher;
            _cookies = CadInteropPools.CadInteropListPool<ICurrentDocumentCookie>.Instance.Get();
        }

        [MustUseReturnValue, NotNull]
        public ICurrentDocumentCookie WorkWith([NotNull] CadDocumentCookie document)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            // The previous cookie is disposed before the new switch is requested. Successive calls
            // therefore replace each other, and only the latest cookie stays undisposed until
            // Dispose.
            ClearCookies();
            var cookie = _currentDocumentSwitcher.WorkWith(document.Document);
            _cookies.Add(cookie);
            return cookie;
        }

        internal void Dispose()
        {
            ClearCookies();
            CadInteropPools.CadInteropListPool<ICurrentDocumentCookie>.Instance.Return(_cookies);
        }

        private void ClearCookies()
        {
            foreach (var cookie in _cookies)
            {
                cookie.Dispose();
            }
            _cookies.Clear();
        }
    }
}
