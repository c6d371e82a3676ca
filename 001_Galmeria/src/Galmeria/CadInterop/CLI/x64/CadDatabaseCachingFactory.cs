/*
 * Keeps one database wrapper per native database pointer, keyed by address in a concurrent
 * dictionary. Wrappers are created through the supplied factory on first request, and all cached
 * wrappers are disposed when the cache is disposed.
 */
using System;
using System.Collections.Concurrent;

using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.CLI.x64
{
    internal class CadDatabaseCachingFactory : Disposable, ICadDatabaseCachingFactory
    {
        private ICadDatabaseFactory m_cadDatabaseFactory;
        private readonly ConcurrentDictionary<nint, ICadDatabase> m_databases = new ConcurrentDictionary<nint, ICadDatabase>();

        internal CadDatabaseCachingFactory(ICadDatabaseFactory cadDatabaseFactory)
        {
            m_cadDatabaseFactory = cadDatabaseFactory;

            // If the null check throws, success stays false and the finally block disposes the
            // half-built instance before the exception leaves the constructor.
            Boolean success = false;

            try
            {
                Guard.ThrowIf.Argument.IsNull(cadDatabaseFactory, nameof(cadDatabaseFactory));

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

        /// <summary>
        /// One database wrapper per native database: the first call creates it, later calls find it.
        /// </summary>
        public unsafe ICadDatabase Get(Native.ICadDatabase* database)
        {
            this.ThrowIfDisposed();

            var nativeDatabase = (nint)database;
            // The pointer is stored as nint because a pointer type cannot be a generic argument;
            // the lambda converts it back for the factory.
            return m_databases.GetOrAdd(nativeDatabase, _ => m_cadDatabaseFactory.Create((Native.ICadDatabase*)nativeDatabase));
        }

        protected override void FreeManagedResources()
        {
            foreach (var database in m_databases.Values)
                ((IDisposable)database).Dispose();
        }
    }
}
