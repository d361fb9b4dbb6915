/*
 * Wraps another IDbIdMapping so that its enumeration and both database properties throw once this
 * wrapper is disposed, and otherwise forward unchanged to the wrapped mapping.
 */
using System.Collections;
using System.Collections.Generic;
using Guard;
using Nanosoft.Scaffolding;
using JetBrains.Annotations;


namespace Galmeria.CadInterop.Objects.Primitives
{
    [PublicAPI]
    public sealed class DbIdMappingCookie : Disposable, IDbIdMapping
    {
        [NotNull]
        private readonly IDbIdMapping _idMapping;



        internal DbIdMappingCookie([NotNull] IDbIdMapping idMapping)
        {
            // Rejecting null here lets every forwarding member below use the field without its own
            // check.
            Guard.ThrowIf.Argument.IsNull(idMapping);

            _idMapping = idMapping;
        }

        /// <summary>
        /// Unlike the public members, this internal accessor does no disposal check.
        /// </summary>
        [NotNull]
        internal IDbIdMapping IdMapping => _idMapping;

        public IEnumerator<DbIdPair> GetEnumerator()
        {
            // The check runs only here; the returned enumerator belongs to the wrapped mapping, so
            // iterating it after disposal is not checked.
            ThrowIfDisposed();


            return _idMapping.GetEnumerator();
        }



        IEnumerator IEnumerable.GetEnumerator()
        {
            ThrowIfDisposed();


            return ((IEnumerable)_idMapping).GetEnumerator();
        }

        /// <inheritdoc />
        public CadDatabaseId OriginalDatabase
        {
            get
            {
                ThrowIfDisposed();


                return _idMapping.OriginalDatabase;

            }
        }

        /// <inheritdoc />
        public CadDatabaseId DestinationDatabase
        {
            get
            {
                ThrowIfDisposed();


                return _idMapping.DestinationDatabase;

            }
        }
    }
}
