/*
 * Wraps a native database pointer, caches its id and bridges host reactor callbacks to managed
 * reactors. Construction reads the id and creates one internal managed reactor. The reactor
 * factory then builds a native reactor around it, which is registered with the native database.
 * Managed reactors added later join the internal one rather than registering with the host.
 * Disposal undoes this: it disposes the managed reactor, unregisters the native one and hands it
 * back to the factory for deletion. Every public member checks for disposal first.
 */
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
    internal sealed class CadDatabase : Disposable, ICadDatabase
    {
        private DatabaseReactorInternal m_managedDatabaseReactor;
        private unsafe global::CLI.IDatabaseReactor* m_cliDatabaseReactor;
        private CadDatabaseId m_id;
        private unsafe Native.ICadDatabase* m_database;
        private DatabaseReactorFactory m_databaseReactorFactory;

        /// <summary>
        /// Takes the host's id of the database and registers the database's reactor with the host.
        /// </summary>
        internal unsafe CadDatabase(Native.ICadDatabase* database, DatabaseReactorFactory databaseReactorFactory)
        {
            m_database = database;
            m_databaseReactorFactory = databaseReactorFactory;

            // Fields are assigned before the guards, so a failed check or a failing AddReactor
            // result still lets Dispose see what was already built. The catch disposes that and
            // rethrows.
            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(database, nameof(database));
                Guard.ThrowIf.Argument.IsNull(databaseReactorFactory, nameof(databaseReactorFactory));

                m_id = new CadDatabaseId(database->vtbl->Id(database));
                m_managedDatabaseReactor = new DatabaseReactorInternal();
                m_cliDatabaseReactor = databaseReactorFactory.Create(m_managedDatabaseReactor);
                Throw.IfFail(database->vtbl->AddReactor(database, m_cliDatabaseReactor));
            }
            catch
            {
                Dispose(true);
                throw;
            }
        }

        protected sealed override unsafe void FreeUnmanagedResources()
        {
            var managedDatabaseReactor = m_managedDatabaseReactor;

            // Each field is nulled after release, so a repeated call finds nothing left to free.
            if (!(managedDatabaseReactor is null))
            {
                managedDatabaseReactor.Dispose();
                m_managedDatabaseReactor = null;
            }

            var cliDatabaseReactor = m_cliDatabaseReactor;

            if (cliDatabaseReactor != null)
            {
                // Unregistering comes before Delete, so the host no longer holds the reactor when
                // the factory frees its memory.
                m_database->vtbl->RemoveReactor(m_database, cliDatabaseReactor);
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

            // Handlers are kept by the internal reactor, so all of them share the single native
            // registration made in the constructor.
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
