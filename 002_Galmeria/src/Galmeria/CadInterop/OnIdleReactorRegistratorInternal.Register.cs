/*
 * Links a managed on-idle reactor to the host's. The constructor allocates a GCHandle to the
 * managed reactor and gives the host that handle together with a static unmanaged callback. The
 * host calls OnIdle with the handle when idle. Teardown removes the registration before freeing
 * the handle, so the host never calls back with a dead one.
 */
using Galmeria.CadInterop.Reactors.ApplicationReactors;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Galmeria.CadInterop
{
    internal sealed unsafe partial class OnIdleReactorRegistratorInternal
    {
        /// <summary>
        /// Hands the host's on-idle reactor a handle of the managed one; dispose takes it back.
        /// </summary>
        internal OnIdleReactorRegistratorInternal(Native.IOnIdleReactor* nativeOnIdleReactor, OnIdleReactorInternal onIdleReactorInternal)
        {
            m_nativeOnIdleReactor = nativeOnIdleReactor;
            m_onIdleReactorInternal = onIdleReactorInternal;

            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(nativeOnIdleReactor, nameof(nativeOnIdleReactor));
                Guard.ThrowIf.Argument.IsNull(onIdleReactorInternal, nameof(onIdleReactorInternal));

                m_handle = GCHandle.Alloc(onIdleReactorInternal);
                // If the host reports failure, the catch disposes, which removes and frees the
                // handle just allocated.
                Throw.IfFail(nativeOnIdleReactor->vtbl->AddReactor(nativeOnIdleReactor, GCHandle.ToIntPtr(m_handle), &OnIdle));
            }
            catch
            {
                Dispose(true);
                throw;
            }
        }

        [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
        private static void OnIdle(nint onIdleReactorInternal)
        {
            ((OnIdleReactorInternal)GCHandle.FromIntPtr(onIdleReactorInternal).Target).OnIdle();
        }

        protected sealed override void FreeUnmanagedResources()
        {
            // False when a check threw before Alloc, so a null host pointer is never dereferenced
            // here.
            if (m_handle.IsAllocated)
            {
                m_nativeOnIdleReactor->vtbl->RemoveReactor(m_nativeOnIdleReactor, GCHandle.ToIntPtr(m_handle));
                m_handle.Free();
            }
        }
    }
}
