/*
 * Tracks, per database object, the native reactor wrapper and the delete callback registered for
 * it. RemoveReactor detaches a managed reactor from the wrapper registered for an object.
 * RemoveWrapper finds an entry by its native reactor pointer, drops both dictionary entries and
 * deletes that native reactor through the factory. Disposal throws while any wrapper entry
 * remains.
 */
using Galmeria.CadInterop.Reactors.ObjectReactors;
using Galmeria.CadInterop.Services;
using Galmeria.CadInterop.Objects;
using Galmeria.CLI.Primitives;
using Galmeria.CLI.Reactors.ObjectReactors;
using Galmeria.CLI.NativeImp;
using System.Runtime.InteropServices;
using static Galmeria.CLI.NativeImp.CliDbObjectReactorFactory;

namespace Galmeria.CadInterop.Internal
{
    internal unsafe sealed class DbObjectReactorRegisterInternal : Galmeria.Scaffolding.Disposable, IDbObjectReactorRegister
    {
        /// <summary>
        /// Cdecl function-pointer shape for callbacks that receive a native reactor. Instances kept
        /// in m_registeredDeleteCallbacks stay reachable for as long as their entry exists.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void DeleteCallbackDelegate(CLI.IDbObjectReactor* reactor);

        #region Constructor

        internal DbObjectReactorRegisterInternal(Native.IDbObjectReactorListenerRegister* listenerRegister,
                                                 CliDbObjectReactorFactory cliDbObjectReactorFactory)
        {
            this.m_listenerRegister = listenerRegister;
            this.m_cliDbObjectReactorFactory = cliDbObjectReactorFactory;
            // The dictionaries are created before the checks, so the Dispose in the catch finds
            // them empty and FreeManagedResources does not throw.
            m_registeredReactors = new Dictionary<ICadDbObjectReadOnly, DbObjectReactorWrapper>();
            m_registeredDeleteCallbacks = new Dictionary<ICadDbObjectReadOnly, DeleteCallbackDelegate>();
            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(listenerRegister, nameof(listenerRegister));
                Guard.ThrowIf.Argument.IsNull(cliDbObjectReactorFactory, nameof(cliDbObjectReactorFactory));
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        #endregion

        protected override void FreeManagedResources()
        {
            if (m_registeredReactors.Count != 0)
                throw new InvalidOperationException("Some reactors are still registered");
        }

        #region IDbObjectReactorRegister

        public void RemoveReactor(ICadDbObjectReadOnly dbObject, IDbObjectReactor reactor)
        {
            Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
            Guard.ThrowIf.Argument.IsNull(reactor, nameof(reactor));
            ThrowIfDisposed();

            DbObjectReactorWrapper? cliReactor = null;
            // Only the wrapper is used here and the entry stays in place; removal from the
            // dictionaries happens solely in RemoveWrapper. An object that was never registered
            // throws a plain Exception.
            if (m_registeredReactors.TryGetValue(dbObject, out cliReactor))
            {
                windows_x64.dbObjectReactor_RemoveReactor(cliReactor.CliReactor(), reactor);
                GC.KeepAlive(this);
            }
            else
            {
                throw new Exception("Can't find dbObject in registered reactors");
            }
        }

        internal void RemoveWrapper(CLI.IDbObjectReactor* reactor)
        {
            Guard.ThrowIf.Argument.IsNullPointer(reactor, nameof(reactor));
            ThrowIfDisposed();

            foreach (var (dbObject, reactorWrapper) in this.m_registeredReactors)
            {
                if (reactorWrapper.CliReactor() != reactor)
                    continue;

                DbObjectReactor* cliReactor = reactorWrapper.CliReactor();
                if (cliReactor == null)
                    break;

                // Both entries are removed before the factory deletes the native reactor, so if
                // Delete throws, the register no longer tracks it. Returning right after the
                // removal also avoids continuing a foreach over a dictionary that has just
                // changed, which would throw.
                this.m_registeredReactors.Remove(dbObject);
                m_registeredDeleteCallbacks.Remove(dbObject);

                this.m_cliDbObjectReactorFactory.Delete(cliReactor);

                return;
            }
            throw new InvalidOperationException("Can't find cli reactor in registered reactors");
        }

        #endregion

        #region Fields

        private Native.IDbObjectReactorListenerRegister* m_listenerRegister;

        private CliDbObjectReactorFactory m_cliDbObjectReactorFactory;

        private Dictionary<ICadDbObjectReadOnly, DbObjectReactorWrapper> m_registeredReactors;

        private Dictionary<ICadDbObjectReadOnly, DeleteCallbackDelegate> m_registeredDeleteCallbacks;

        #endregion
    }
}
