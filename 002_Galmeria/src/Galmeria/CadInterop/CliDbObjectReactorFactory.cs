/*
 * Allocates reactor structs in unmanaged memory, builds them in place against the managed reactor
 * factory and the object mapping, and tears them down again. Memory returned by Create belongs to
 * the caller until it is passed back to Delete, which disposes the struct and then frees it.
 */
using Galmeria.CadInterop.Reactors.ObjectReactors;
using Galmeria.Scaffolding;
using System.Runtime.InteropServices;

namespace Galmeria.CadInterop
{

    internal sealed class CliDbObjectReactorFactory : Disposable
    {
        private readonly CadEnvironmentInternalProvider m_environmentProvider;
        private readonly ManagedDbObjectReactorFactory m_managedDbObjectReactorFactory;
        private readonly IObjectMapping m_objectMapping;


        internal CliDbObjectReactorFactory(CadEnvironmentInternalProvider environmentProvider, ManagedDbObjectReactorFactory managedDbObjectReactorFactory, IObjectMapping objectMapping)
        {
            m_environmentProvider = environmentProvider;
            m_managedDbObjectReactorFactory = managedDbObjectReactorFactory;
            m_objectMapping = objectMapping;
            try
            {
                Guard.ThrowIf.Argument.IsNull(environmentProvider, nameof(environmentProvider));
                Guard.ThrowIf.Argument.IsNull(managedDbObjectReactorFactory, nameof(managedDbObjectReactorFactory));
                Guard.ThrowIf.Argument.IsNull(objectMapping, nameof(objectMapping));
            }
            catch
            {
                Dispose(true);
                throw;
            }
        }


        internal unsafe DbObjectReactor* Create()
        {
            ThrowIfDisposed();

            // The block is sized from the struct's unmanaged size. Construct runs on that raw
            // block, and its return value is what callers receive.
            DbObjectReactor* cliDbObjectReactor = (DbObjectReactor*)NativeMemory.Alloc((nuint)sizeof(DbObjectReactor));
            try
            {
                return cliDbObjectReactor == null
                    ? null
                    : cliDbObjectReactor->Construct(m_managedDbObjectReactorFactory, m_objectMapping);
            }
            catch
            {
                // If Construct throws, the block is freed here so a failed build does not leak. On
                // success the caller owns the block.
                NativeMemory.Free(cliDbObjectReactor);
                throw;
            }
            finally
            {
                // Keeps this factory reachable until the native work above has finished.
                System.GC.KeepAlive(this);
            }
        }


        internal unsafe void Delete(DbObjectReactor* dbObjectReactor)
        {
            Guard.ThrowIf.Argument.IsNullPointer(dbObjectReactor, nameof(dbObjectReactor));
            ThrowIfDisposed();

            if (dbObjectReactor != null)
            {
                // Dispose must come before Free, since it runs on the memory that Free releases.
                dbObjectReactor->Dispose();
                NativeMemory.Free(dbObjectReactor);
            }

            System.GC.KeepAlive(this);
        }
    }
}
