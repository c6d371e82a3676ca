using System.Runtime.InteropServices;
using Galmeria.CadInterop.Reactors.ViewReactor;

/// <summary>
/// Makes the layer's view reactor, two slots: the host's view of it and the handle of the managed
/// one; registers it with the host's view reactor manager, and dispose unregisters and frees it.
/// </summary>
internal sealed partial class ViewReactorManagerInternal
{
    internal unsafe ViewReactorManagerInternal(Native.IViewReactorManager* viewReactorManager, ViewReactorInternal managedViewReactor)
    {
        m_viewReactorManager = viewReactorManager;
        m_managedViewReactor = managedViewReactor;
        try
        {
            Guard.ThrowIf.Argument.IsNullPointer(viewReactorManager, nameof(viewReactorManager));
            Guard.ThrowIf.Argument.IsNull(managedViewReactor, nameof(managedViewReactor));

            var reactor = (long*)NativeMemory.AllocZeroed(2 * sizeof(long));
            Module1.AllocViewReactorHandle((ViewReactorHandle*)(reactor + 1), managedViewReactor);
            m_cliViewReactor = (Galmeria.CadInterop.CLI.IViewReactor*)reactor;
            Throw.IfFail(viewReactorManager->vtbl->AddReactor(viewReactorManager, m_cliViewReactor));
        }
        catch
        {
            Dispose();
            throw;
        }
    }

    protected sealed override unsafe void FreeUnmanagedResources()
    {
        if (m_cliViewReactor != null)
        {
            m_viewReactorManager->vtbl->RemoveReactor(m_viewReactorManager, m_cliViewReactor);
            Module1.FreeViewReactorHandle((ViewReactorHandle*)((long*)m_cliViewReactor + 1));
            NativeMemory.Free(m_cliViewReactor);
            m_cliViewReactor = null;
        }
    }
}
