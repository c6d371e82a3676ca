/*
 * Sets up three bridges between the host's input point manager and managed handlers: an input
 * context reactor, an input point monitor and an input point filter. Each bridge is a zeroed
 * native block whose second pointer-sized slot holds a handle to its managed object, and the block
 * is registered with the host right after that handle is set. If setup fails partway, what was
 * built is disposed and the exception is rethrown. FreeUnmanagedResources tears down each
 * allocated block by unregistering it, releasing its handle and freeing its memory, then nulls the
 * pointer.
 */
using Galmeria.CadInterop.Reactors.InputContextReactors;
using Galmeria.CadInterop.Reactors.InputPointFiltering;
using Galmeria.CadInterop.Reactors.InputPointMonitoring;
using System.Runtime.InteropServices;

namespace Galmeria.CadInterop
{
    internal sealed unsafe partial class InputPointManager
    {
        private Native.IInputPointManager* m_inputPointManager;

        /// <summary>
        /// Makes the three managed bridges and their native objects, each holding its bridge's
        /// handle after the host's view of it, and registers the native objects with the host's
        /// input point manager; dispose unregisters and frees them.
        /// </summary>
        internal InputPointManager(Native.IInputPointManager* inputPointManager)
        {
            // Stored before the null check so the catch block's Dispose can use it. When the
            // manager is null, all three block pointers are still null and teardown skips them.
            m_inputPointManager = inputPointManager;

            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(inputPointManager, nameof(inputPointManager));

                m_managedInputContextReactor = new InputContextReactorInternal();
                // The block is zeroed so its second slot starts empty. The cast to long* plus one
                // addresses that slot, just after the host's view, where the handle goes.
                m_cliInputContextReactor = (InputContextReactor*)NativeMemory.AllocZeroed((nuint)sizeof(InputContextReactor));
                Module1.AllocInputContextReactorHandle((InputContextReactorHandle*)((long*)m_cliInputContextReactor + 1), m_managedInputContextReactor);
                Throw.IfFail(inputPointManager->vtbl->AddInputContextReactor(inputPointManager, m_cliInputContextReactor));

                m_managedInputPointMonitor = new InputPointMonitorInternal();
                m_cliInputPointMonitor = (InputPointMonitor*)NativeMemory.AllocZeroed((nuint)sizeof(InputPointMonitor));
                Module1.AllocInputPointMonitorHandle((InputPointMonitorHandle*)((long*)m_cliInputPointMonitor + 1), m_managedInputPointMonitor);
                Throw.IfFail(inputPointManager->vtbl->AddInputPointMonitor(inputPointManager, m_cliInputPointMonitor));

                // The filter's handle is a plain GCHandle written straight into slot 1 rather than
                // set through a Module1 helper. FreeUnmanagedResources releases it the same way,
                // through GCHandle.FromIntPtr.
                m_managedInputPointFilter = new InputPointFilterInternal();
                m_cliInputPointFilter = (InputPointFilter*)NativeMemory.AllocZeroed((nuint)sizeof(InputPointFilter));
                ((nint*)m_cliInputPointFilter)[1] = GCHandle.ToIntPtr(GCHandle.Alloc(m_managedInputPointFilter));
                Throw.IfFail(inputPointManager->vtbl->SetInputPointFilter(inputPointManager, m_cliInputPointFilter));
            }
            catch
            {
                // Runs teardown for whatever was created before the failure, then rethrows the
                // original exception.
                Dispose(true);
                throw;
            }
        }

        protected sealed override void FreeManagedResources()
        {
            // Null-conditional because construction may have failed before some of the managed
            // bridges were created.
            m_managedInputContextReactor?.Dispose();
            m_managedInputPointMonitor?.Dispose();
            m_managedInputPointFilter?.Dispose();
        }

        protected sealed override void FreeUnmanagedResources()
        {
            if (m_cliInputContextReactor != null)
            {
                // Each block is unregistered from the host before its handle is released and its
                // memory freed, so the host no longer holds the block when it goes away.
                m_inputPointManager->vtbl->RemoveInputContextReactor(m_inputPointManager, m_cliInputContextReactor);
                Module1.FreeInputContextReactorHandle((InputContextReactorHandle*)((long*)m_cliInputContextReactor + 1));
                NativeMemory.Free(m_cliInputContextReactor);
                // Nulling the pointer makes a repeated call skip this block.
                m_cliInputContextReactor = null;
            }
            if (m_cliInputPointMonitor != null)
            {
                m_inputPointManager->vtbl->RemoveInputPointMonitor(m_inputPointManager, m_cliInputPointMonitor);
                Module1.FreeInputPointMonitorHandle((InputPointMonitorHandle*)((long*)m_cliInputPointMonitor + 1));
                NativeMemory.Free(m_cliInputPointMonitor);
                m_cliInputPointMonitor = null;
            }
            if (m_cliInputPointFilter != null)
            {
                m_inputPointManager->vtbl->RemoveInputPointFilter(m_inputPointManager, m_cliInputPointFilter);
                GCHandle.FromIntPtr(((nint*)m_cliInputPointFilter)[1]).Free();
                NativeMemory.Free(m_cliInputPointFilter);
                m_cliInputPointFilter = null;
            }
        }
    }
}
