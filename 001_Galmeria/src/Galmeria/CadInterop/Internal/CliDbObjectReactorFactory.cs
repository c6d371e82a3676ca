/*
 * Builds and tears down native database-object reactors. Create gets a raw reactor from the native
 * factory, initializes it with the managed reactor factory and the object mapping, and returns the
 * pointer. Delete clears such a pointer and then deletes it. Both calls fail once this factory is
 * disposed, and both keep the instance reachable until the native work ends.
 */
using Galmeria.CLI.NativeImp;
using static Galmeria.CLI.NativeImp.CliDbObjectReactorFactory;

namespace Galmeria.CadInterop.Internal
{
    internal unsafe sealed class CliDbObjectReactorFactory : Galmeria.Scaffolding.Disposable
    {
        #region Constructor

        internal CliDbObjectReactorFactory(CadEnvironmentInternalProvider environmentProvider,
                                           ManagedDbObjectReactorFactory managedDbObjectReactorFactory,
                                           IObjectMapping objectMapping)
        {
            this.m_environmentProvider = environmentProvider;
            this.m_managedDbObjectReactorFactory = managedDbObjectReactorFactory;
            this.m_objectMapping = objectMapping;
            try
            {
                Guard.ThrowIf.Argument.IsNull(environmentProvider, nameof(environmentProvider));
                Guard.ThrowIf.Argument.IsNull(managedDbObjectReactorFactory, nameof(managedDbObjectReactorFactory));
                Guard.ThrowIf.Argument.IsNull(objectMapping, nameof(objectMapping));
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// When the native side yields no reactor, the result is null and initialization is never
        /// called.
        /// </summary>
        internal DbObjectReactor* Create()
        {
            ThrowIfDisposed();

            DbObjectReactor* objectReactor = GetDbObjectReactor();
            try
            {
                if (objectReactor != null)
                    return InitializeDbObjectReactor(objectReactor, this.m_managedDbObjectReactorFactory, this.m_objectMapping);
                else
                    return null;
            }
            catch
            {
                // If initialization throws, the raw reactor is deleted here so the failed pointer
                // does not outlive the call, and the exception is then rethrown.
                DeleteDxReactor(objectReactor);
                throw;
            }
            finally
            {
                // GC.KeepAlive keeps this instance reachable until the native calls above have
                // returned, so it cannot be collected while they run.
                GC.KeepAlive(this);
            }
        }

        internal void Delete(DbObjectReactor* dbObjectReactor)
        {
            Guard.ThrowIf.Argument.IsNullPointer(dbObjectReactor, nameof(dbObjectReactor));
            ThrowIfDisposed();

            if (dbObjectReactor != null)
            {
                // Clearing comes before deletion, the reverse of Create, where initialization
                // follows getting the reactor.
                ClearDbObjectReactor(dbObjectReactor);
                DeleteDxReactor(dbObjectReactor);
            }
            GC.KeepAlive(this);
        }

        #endregion

        #region Fields

        private CadEnvironmentInternalProvider m_environmentProvider;

        private ManagedDbObjectReactorFactory m_managedDbObjectReactorFactory;

        private IObjectMapping m_objectMapping;

        #endregion
    }
}
