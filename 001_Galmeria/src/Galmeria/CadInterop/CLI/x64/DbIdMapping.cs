/*
 * Wraps a native id mapping so it can be enumerated as id pairs, and keeps the database caching
 * factory alongside the pointer. Enumeration hands an enumerator the CreateIterator and
 * DeleteIterator methods of this partial class, so native iterators are made and released through
 * it.
 */
#nullable disable

using System;
using System.Collections;
using System.Collections.Generic;

using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.CLI.x64
{
    internal sealed partial class DbIdMapping : Disposable, IDbIdMapping
    {
        private unsafe Native.IDbIdMapping* m_idMapping;
        private ICadDatabaseCachingFactory m_cadDatabaseCachingFactory;

        internal unsafe DbIdMapping(Native.IDbIdMapping* idMapping, ICadDatabaseCachingFactory cadDatabaseCachingFactory)
        {
            m_idMapping = idMapping;
            m_cadDatabaseCachingFactory = cadDatabaseCachingFactory;

            Boolean success = false;

            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(idMapping, nameof(idMapping));
                Guard.ThrowIf.Argument.IsNull(cadDatabaseCachingFactory, nameof(cadDatabaseCachingFactory));

                success = true;
            }
            finally
            {
                if (!success)
                {
                    this.Dispose();
                }
            }
        }

        public unsafe IEnumerator<DbIdPair> GetEnumerator()
        {
            this.ThrowIfDisposed();

            // Passing method groups rather than an iterator lets the enumerator decide when the
            // native iterator is created and released.
            return new DbIdMappingEnumerator(CreateIterator, DeleteIterator);
        }

        /// <summary>
        /// The non-generic form forwards to the generic one, so both share the disposal check.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal unsafe Native.IDbIdMapping* NativeInstance()
        {
            this.ThrowIfDisposed();
            return m_idMapping;
        }
    }
}
