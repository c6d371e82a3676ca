/*
 * Builds the layer's editor reactor as a zeroed native block of EditorReactor's size, stores a
 * handle to the managed reactor in its second word and adds that block to the host's editor.
 * FreeUnmanagedResources then removes the block from the host, frees the handle and frees the
 * memory, in that order.
 */
using System.Runtime.InteropServices;
using Galmeria.CadInterop.Reactors.ApplicationReactors;

/// <summary>
/// Makes the layer's editor reactor, holding the managed one, and registers it with the
/// host's; dispose unregisters and frees it.
/// </summary>
internal sealed partial class EditorReactorRegistratorInternal
{
    internal unsafe EditorReactorRegistratorInternal(Native.IEditorReactor* nativeEditorReactor, EditorReactorInternal managedEditorReactor)
    {
        // Assigned ahead of the checks so that Dispose, called when they throw, works on whatever
        // was set.
        m_nativeEditorReactor = nativeEditorReactor;
        m_managedEditorReactor = managedEditorReactor;
        try
        {
            Guard.ThrowIf.Argument.IsNullPointer(nativeEditorReactor, nameof(nativeEditorReactor));
            Guard.ThrowIf.Argument.IsNull(managedEditorReactor, nameof(managedEditorReactor));

            // The first word stays zero from AllocZeroed; the managed reactor's handle sits at the
            // second word, reactor + 1.
            var reactor = (long*)NativeMemory.AllocZeroed((nuint)sizeof(EditorReactor));
            Module1.AllocEditorReactorHandle((EditorReactorHandle*)(reactor + 1), managedEditorReactor);
            m_cliEditorReactor = (CLI.IEditorReactor*)reactor;
            Throw.IfFail(nativeEditorReactor->vtbl->AddReactor(nativeEditorReactor, m_cliEditorReactor));
        }
        catch
        {
            Dispose();
            throw;
        }
    }

    protected sealed override unsafe void FreeUnmanagedResources()
    {
        // A null pointer makes this a no-op, which covers a failed constructor and a repeated
        // dispose alike.
        if (m_cliEditorReactor != null)
        {
            // Unregistered first, so the host drops the pointer before the memory behind it is
            // released.
            m_nativeEditorReactor->vtbl->RemoveReactor(m_nativeEditorReactor, m_cliEditorReactor);
            Module1.FreeEditorReactorHandle((EditorReactorHandle*)((long*)m_cliEditorReactor + 1));
            NativeMemory.Free(m_cliEditorReactor);
            m_cliEditorReactor = null;
        }
    }
}
