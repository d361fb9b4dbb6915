/*
 * Hands callers one CadDatabaseCookie per database for the life of this instance, creating cookies
 * from databases known to the internal provider. Cookies live in a dictionary rented from a pool
 * at construction. Dispose disposes every cookie and returns the dictionary to the pool, so
 * neither the instance nor its cookies may be used afterwards. As a ref struct it lives only on
 * the stack and cannot be stored in a class field or captured by a lambda or async method.
 */
namespace Galmeria.CadInterop.Services
{
    using System;
    using System.Collections.Generic;
    using Galmeria.CadInterop.Objects.Primitives;
    using JetBrains.Annotations;

    [PublicAPI]
    public readonly ref struct CadDatabaseProvider
    {
        [NotNull]
        private readonly Dictionary<CadDatabaseId, CadDatabaseCookie> _databaseCookies;


        [NotNull]
        private readonly ICadDatabaseProviderInternal _cadDatabaseProvider;

        internal CadDatabaseProvider([NotNull] ICadDatabaseProviderInternal cadDatabaseProvider)
        {
            Guard.ThrowIf.Argument.IsNull(cadDatabaseProvider, nameof(cadDatabaseProvider));
            _cadDatabaseProvider = cadDatabaseProvider;
            _databaseCookies = CadInteropPools.CadInteropDictionaryPool<CadDatabaseId, CadDatabaseCookie>.Instance.Get();
        }


        [MustUseReturnValue]
        [ContractAnnotation("=> false; => true, database:notnull")]
        public Boolean TryProvide([NotNull] CadDatabaseId id, [CanBeNull] out CadDatabaseCookie database)
        {
            Guard.ThrowIf.Argument.IsNull(id, nameof(id));
            // A repeated id returns the very same cookie. Only a miss goes to the internal
            // provider, and only a successful lookup there is cached.
            if (_databaseCookies.TryGetValue(id, out database))
            {
                return true;
            }
            if (_cadDatabaseProvider.TryProvide(id, out var internalDatabase))
            {
                database = new CadDatabaseCookie(internalDatabase);
                _databaseCookies.Add(id, database);
                return true;
            }
            database = null;
            return false;
        }

        [MustUseReturnValue]
        [ContractAnnotation("=> false; => true, database:notnull")]
        public Boolean TryProvide(ObjectId id, [CanBeNull] out CadDatabaseCookie database)
        {
            if (!_cadDatabaseProvider.TryProvide(id, out var internalDatabase))
            {
                database = null;
                return false;
            }
            // The cache key is the owning database's id, not the object id. So two objects of one
            // database share a cookie, and a cookie made earlier through the CadDatabaseId
            // overload is reused.
            var databaseId = internalDatabase.Id;
            if (!_databaseCookies.TryGetValue(databaseId, out database))
            {
                database = new CadDatabaseCookie(internalDatabase);
                _databaseCookies.Add(databaseId, database);
            }
            return true;
        }

        internal void Dispose()
        {
            foreach (var item in _databaseCookies.Values)
            {
                item.Dispose();
            }
            CadInteropPools.CadInteropDictionaryPool<CadDatabaseId, CadDatabaseCookie>.Instance.Return(_databaseCookies);
        }
    }
}
