/*
 * Tracks per-object reactors that bridge native notifications to managed reactor objects. Each
 * database object maps to a wrapper around an unmanaged reactor struct made by the CLI reactor
 * factory, and may also map to a delete callback. RemoveReactor detaches one managed reactor from
 * an object's native reactor. RemoveWrapper drops the object's entries entirely and returns the
 * native struct to the factory. Disposal is refused while any reactor entry remains, so every one
 * must be removed first.
 */
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Reactors.ObjectReactors;
using Galmeria.CadInterop.Services;
using Galmeria.Scaffolding;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Galmeria.CadInterop
{

    internal sealed unsafe partial class DbObjectReactorRegisterInternal : Disposable, IDbObjectReactorRegister
    {
        /// <summary>
        /// Declares Cdecl as the delegate's unmanaged calling convention, which applies when it is
        /// marshaled to a native function pointer.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void DeleteCallbackDelegate(CLI.IDbObjectReactor* reactor);

        private Native.IDbObjectReactorListenerRegister* m_listenerRegister;
        private CliDbObjectReactorFactory m_cliDbObjectReactorFactory;
        private Dictionary<ICadDbObjectReadOnly, DbObjectReactorWrapper> m_registeredReactors;
        /// <summary>
        /// Storing each delegate here keeps it reachable, since a delegate handed to native code as
        /// a function pointer must not be collected while it may still be called. Entries leave
        /// this map together with the reactor in RemoveWrapper.
        /// </summary>
        private Dictionary<ICadDbObjectReadOnly, DeleteCallbackDelegate> m_registeredDeleteCallbacks;


        internal DbObjectReactorRegisterInternal(Native.IDbObjectReactorListenerRegister* listenerRegister,
            CliDbObjectReactorFactory cliDbObjectReactorFactory)
        {
            m_listenerRegister = listenerRegister;
            m_cliDbObjectReactorFactory = cliDbObjectReactorFactory;
            m_registeredReactors = new Dictionary<ICadDbObjectReadOnly, DbObjectReactorWrapper>();
            m_registeredDeleteCallbacks = new Dictionary<ICadDbObjectReadOnly, DeleteCallbackDelegate>();

            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(listenerRegister, nameof(listenerRegister));
                Guard.ThrowIf.Argument.IsNull(cliDbObjectReactorFactory, nameof(cliDbObjectReactorFactory));
            }
            catch
            {
                Dispose(true);
                throw;
            }
        }


        /// <see cref="FreeManagedResources" />
        protected sealed override void FreeManagedResources()
        {
            // Throws rather than finishing disposal while entries remain, because the native
            // reactor structs they point to are released only through RemoveWrapper.
            if (m_registeredReactors.Count != 0)
            {
                throw new InvalidOperationException("Some reactors are still registered");
            }
        }


        /// <see cref="IDbObjectReactorRegister.RemoveReactor(ICadDbObjectReadOnly, Reactors.ObjectReactors.IDbObjectReactor)" />
        public void RemoveReactor(ICadDbObjectReadOnly dbObject, Reactors.ObjectReactors.IDbObjectReactor reactor)
        {
            Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
            Guard.ThrowIf.Argument.IsNull(reactor, nameof(reactor));
            ThrowIfDisposed();

            if (m_registeredReactors.TryGetValue(dbObject, out DbObjectReactorWrapper cliReactorWrapper))
            {
                // Only the managed reactor is detached here. The native reactor and both
                // dictionary entries stay until RemoveWrapper runs.
                cliReactorWrapper.CliReactor()->RemoveManagedReactor(reactor);
                System.GC.KeepAlive(this);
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

            // The entry is found by comparing pointers, so the lookup takes time linear in the
            // number of registered objects.
            foreach (var reactorPair in m_registeredReactors)
            {
                DbObjectReactorWrapper reactorWrapper = reactorPair.Value;
                if (reactorWrapper.CliReactor() == reactor)
                {
                    DbObjectReactor* reactorForDelete = reactorWrapper.CliReactor();
                    ICadDbObjectReadOnly obj = reactorPair.Key;
                    if (reactorForDelete != null)
                    {
                        m_registeredReactors.Remove(obj);
                        m_registeredDeleteCallbacks.Remove(obj);
                        m_cliDbObjectReactorFactory.Delete(reactorForDelete);
                        // Returning right after the removals stops the foreach from continuing
                        // over a dictionary that has just changed, which would throw.
                        return;
                    }
                    else
                    {
                        throw new InvalidOperationException("Can't find cli reactor in registered reactors");
                    }
                }
            }

            throw new InvalidOperationException("Can't find cli reactor in registered reactors");
        }
    }
}
