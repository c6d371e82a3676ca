using System.Runtime.InteropServices;
using Galmeria.CadInterop.Reactors.ApplicationReactors;

/// <summary>
/// Makes the layer's quit reactor, two slots: the host's view of it and the handle of the managed
/// one; registers it with the host's, and dispose unregisters and frees it.
/// </summary>
internal sealed partial class QuitReactorRegistratorInternal
{
    internal unsafe QuitReactorRegistratorInternal(Native.IQuitReactor* nativeQuitReactor, QuitReactorInternal quitReactorInternal)
    {
        m_nativeQuitReactor = nativeQuitReactor;
        try
        {
            Guard.ThrowIf.Argument.IsNullPointer(nativeQuitReactor, nameof(nativeQuitReactor));
            Guard.ThrowIf.Argument.IsNull(quitReactorInternal, nameof(quitReactorInternal));

            var reactor = (long*)NativeMemory.AllocZeroed(2 * sizeof(long));
            Module1.AllocQuitReactorHandle((QuitReactorHandle*)(reactor + 1), quitReactorInternal);
            m_cliQuitReactor = (Galmeria.CadInterop.CLI.IQuitReactor*)reactor;
            Throw.IfFail(nativeQuitReactor->vtbl->AddReactor(nativeQuitReactor, m_cliQuitReactor));
        }
        catch
        {
            Dispose();
            throw;
        }
    }

    protected sealed override unsafe void FreeUnmanagedResources()
    {
        if (m_cliQuitReactor != null)
        {
            m_nativeQuitReactor->vtbl->RemoveReactor(m_nativeQuitReactor, m_cliQuitReactor);
            Module1.FreeQuitReactorHandle((QuitReactorHandle*)((long*)m_cliQuitReactor + 1));
            NativeMemory.Free(m_cliQuitReactor);
            m_cliQuitReactor = null;
        }
    }
}
