/*
 * Wraps another database provider so that each database it returns is handed out as a cached
 * CadDatabaseCookie. Repeated lookups reuse that cookie, and disposing the wrapper disposes every
 * cookie it created.
 */
using System.Collections.Generic;
using Galmeria.CadInterop.Context;
using Galmeria.CadInterop.Objects.Primitives;
using Nanosoft.Scaffolding;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Services
{
    internal sealed class CadObjectDatabaseProvider
      : Disposable, ICadObjectDatabaseProvider
    {
        [NotNull]
        private readonly ICadObjectDatabaseProvider _cadObjectDatabaseProvider;
        [NotNull]
        private Dictionary<ICadDatabase, CadDatabaseCookie> _cookies =
          new Dictionary<ICadDatabase, CadDatabaseCookie>();

        internal CadObjectDatabaseProvider([NotNull] ICadObjectDatabaseProvider cadObjectDatabaseProvider)
        {
            Guard.ThrowIf.Argument.IsNull(cadObjectDatabaseProvider, nameof(cadObjectDatabaseProvider));
            _cadObjectDatabaseProvider = cadObjectDatabaseProvider;
        }

        public ICadDatabase GetDatabaseFor(ObjectId id)
        {
            ThrowIfDisposed();

            ICadDatabase cadDatabase = _cadObjectDatabaseProvider.GetDatabaseFor(id);
            // The cache is keyed by the inner provider's database, so two ids in the same database
            // yield the same cookie instance.
            if (!_cookies.TryGetValue(cadDatabase, out CadDatabaseCookie cookie))
            {
                cookie = new CadDatabaseCookie(cadDatabase);
                _cookies.Add(cadDatabase, cookie);
            }
            return cookie;
        }

        protected override void FreeUnmanagedResources()
        {
            // Only cookies created by GetDatabaseFor are disposed here; the wrapped provider is
            // not.
            foreach (CadDatabaseCookie cookie in _cookies.Values)
            {
                cookie.Dispose();
            }
        }
    }
}
