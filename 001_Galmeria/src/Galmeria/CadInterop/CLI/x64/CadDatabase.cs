#nullable disable

#pragma warning disable CA1416 // This call site is reachable on all platforms.

using System.CodeDom.Compiler;
using System.Collections.Concurrent;

using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Objects.Primitives.Entries;
using Galmeria.CadInterop.Reactors.DatabaseReactors;
using Galmeria.CadInterop.Services;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.CLI.x64
{
    /// <summary>
    /// Wraps a native database pointer and owns both the managed reactor and the native reactor
    /// that forwards to it.
    /// </summary>
    internal sealed class CadDatabase : Disposable, ICadDatabase
    {
        private DatabaseReactorInternal m_managedDatabaseReactor;
        private unsafe global::CLI.IDatabaseReactor* m_cliDatabaseReactor;
        private CadDatabaseId m_id;
        private unsafe Native.ICadDatabase* m_database;
        private DatabaseReactorFactory m_databaseReactorFactory;

        protected sealed override unsafe void FreeUnmanagedResources()
        {
            // The managed reactor is released first, then the native forwarder is deleted through
            // the factory that created it.
            var managedDatabaseReactor = m_managedDatabaseReactor;

            if (!(managedDatabaseReactor is null))
            {
                managedDatabaseReactor.Dispose();
                // Fields are cleared after release so that a repeated call does not dispose or
                // delete twice.
                m_managedDatabaseReactor = null;
            }

            var cliDatabaseReactor = m_cliDatabaseReactor;

            if (cliDatabaseReactor != null)
            {
                m_databaseReactorFactory.Delete(cliDatabaseReactor);
                m_cliDatabaseReactor = null;
            }
        }

        public CadDatabaseId Id
        {
            get
            {
                this.ThrowIfDisposed();
                return m_id;
            }
        }

        public void AddDatabaseReactor(IDatabaseReactor databaseReactor)
        {
            this.ThrowIfDisposed();

            Guard.ThrowIf.Argument.IsNull(databaseReactor, nameof(databaseReactor));

            // Adding and removing reactors only forwards to the managed reactor, which holds the
            // list of subscribers.
            m_managedDatabaseReactor.AddDatabaseReactor(databaseReactor);
        }

        public void RemoveDatabaseReactor(IDatabaseReactor databaseReactor)
        {
            this.ThrowIfDisposed();

            Guard.ThrowIf.Argument.IsNull(databaseReactor, nameof(databaseReactor));

            m_managedDatabaseReactor.RemoveDatabaseReactor(databaseReactor);
        }

        public unsafe Native.ICadDatabase* NativeInstance()
        {
            this.ThrowIfDisposed();
            return m_database;
        }
    }
}
