/*
 * Wraps an internal factory so that each new mapping is handed out inside a cookie and recorded.
 * Disposing this factory disposes every recorded cookie and passes its mapping back to the
 * internal factory for deletion. Calls to New must therefore come before disposal.
 */
using System.Collections.Generic;
using Galmeria.CadInterop.Objects.Primitives;
using Nanosoft.Scaffolding;
using JetBrains.Annotations;

namespace Galmeria.CadInterop.Services
{
    internal sealed class DbIdMappingFactory : Disposable, IDbIdMappingFactory
    {
        [NotNull] private readonly IDbIdMappingFactoryInternal _idMappingFactory;
        [NotNull] private readonly List<DbIdMappingCookie> _cookies = new List<DbIdMappingCookie>();

        public DbIdMappingFactory([NotNull] IDbIdMappingFactoryInternal idMappingFactory)
        {
            Guard.ThrowIf.Argument.IsNull(idMappingFactory, nameof(idMappingFactory));

            _idMappingFactory = idMappingFactory;
        }

        public DbIdMappingCookie New()
        {
            ThrowIfDisposed();

            var cookie = new DbIdMappingCookie(_idMappingFactory.New());
            // The list is only ever added to, so disposal deletes every mapping this factory has
            // handed out.
            _cookies.Add(cookie);

            return cookie;
        }

        protected override void FreeManagedResources()
        {
            foreach (var cookie in _cookies)
            {
                var idMapping = cookie.IdMapping;
                cookie.Dispose();
                _idMappingFactory.Delete(idMapping);
            }
        }
    }
}
