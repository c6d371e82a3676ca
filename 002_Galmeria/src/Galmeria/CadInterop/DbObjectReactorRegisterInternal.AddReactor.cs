/*
 * Attaches managed reactors to a database object. The first time it makes one native reactor per
 * object, and later calls reuse it through m_registeredReactors.
 */
using Galmeria.CadInterop.CLI.x64;
using Galmeria.CadInterop.Objects;
using System.Runtime.InteropServices;

namespace Galmeria.CadInterop
{
    internal sealed unsafe partial class DbObjectReactorRegisterInternal
    {
        /// <summary>
        /// The first reactor on an object makes its native reactor and registers it with the host's
        /// listener register together with the delete callback; later ones join that reactor.
        /// </summary>
        public void AddReactor(ICadDbObjectReadOnly dbObject, Reactors.ObjectReactors.IDbObjectReactor reactor)
        {
            Guard.ThrowIf.Argument.IsNull(dbObject, nameof(dbObject));
            Guard.ThrowIf.Argument.IsNull(reactor, nameof(reactor));
            ThrowIfDisposed();

            // Keyed by the object, so a second reactor on the same object skips native
            // registration and only joins the existing native reactor.
            if (!m_registeredReactors.TryGetValue(dbObject, out DbObjectReactorWrapper cliReactorWrapper))
            {
                Native.ICadDbObject* nativeObject = ((NativeObjectWrapper)((DbObject)dbObject).NativeObject).ToPointer();
                DbObjectReactor* cliReactor = m_cliDbObjectReactorFactory.Create();
                cliReactorWrapper = new DbObjectReactorWrapper(cliReactor);
                // Storing this delegate in m_registeredDeleteCallbacks keeps it from being
                // collected while the host holds its function pointer.
                var deleteCallback = new DeleteCallbackDelegate(RemoveWrapper);
                try
                {
                    Throw.IfFail(m_listenerRegister->vtbl->AddReactor(m_listenerRegister, nativeObject,
                        (CLI.IDbObjectReactor*)cliReactor, Marshal.GetFunctionPointerForDelegate(deleteCallback)));
                }
                catch
                {
                    // If registration fails, the native reactor is deleted and nothing is stored,
                    // so a retry starts again from scratch.
                    m_cliDbObjectReactorFactory.Delete(cliReactor);
                    throw;
                }
                // Both maps are written only after the host has accepted the reactor.
                m_registeredReactors.Add(dbObject, cliReactorWrapper);
                m_registeredDeleteCallbacks.Add(dbObject, deleteCallback);
            }
            cliReactorWrapper.CliReactor()->AddManagedReactor(reactor);
            System.GC.KeepAlive(this);
        }
    }
}
