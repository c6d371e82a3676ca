/*
 * The registrator builds the layer's reactor as a zeroed native block the size of
 * DocManagerReactor, puts a handle to the managed reactor in its second word and adds the block to
 * the host's document manager. FreeUnmanagedResources undoes this in reverse: it removes the block
 * from the host, then frees the handle, then frees the memory.
 */
using System.Runtime.InteropServices;
using Galmeria.CadInterop.Reactors.ApplicationReactors;

/// <summary>
/// Makes the layer's document manager reactor, holding the managed one, and registers it with the
/// host's; dispose unregisters and frees it.
/// </summary>
internal sealed partial class DocManagerReactorRegistratorInternal
{
    internal unsafe DocManagerReactorRegistratorInternal(Native.IDocManagerReactor* nativeDocManagerReactor, DocManagerReactorInternal managedDocManagerReactor)
    {
        // Both fields are set before the checks, so the Dispose called from the catch below sees
        // what the constructor got as far as doing.
        m_nativeDocManagerReactor = nativeDocManagerReactor;
        m_managedDocManagerReactor = managedDocManagerReactor;
        try
        {
            Guard.ThrowIf.Argument.IsNullPointer(nativeDocManagerReactor, nameof(nativeDocManagerReactor));
            Guard.ThrowIf.Argument.IsNull(managedDocManagerReactor, nameof(managedDocManagerReactor));

            // AllocZeroed leaves the first word zero; the handle is written one long past the
            // start, at reactor + 1.
            var reactor = (long*)NativeMemory.AllocZeroed((nuint)sizeof(DocManagerReactor));
            Module1.AllocDocManagerReactorHandle((DocManagerReactorHandle*)(reactor + 1), managedDocManagerReactor);
            m_cliDocManagerReactor = (CLI.IDocManagerReactor*)reactor;
            Throw.IfFail(nativeDocManagerReactor->vtbl->AddReactor(nativeDocManagerReactor, m_cliDocManagerReactor));
        }
        catch
        {
            Dispose();
            throw;
        }
    }

    protected sealed override unsafe void FreeUnmanagedResources()
    {
        // Null means the block was never allocated or has already been freed; resetting it to null
        // after freeing turns a second call into a no-op.
        if (m_cliDocManagerReactor != null)
        {
            // The host lets go of the block before its handle and memory are freed, so it is never
            // left holding freed memory.
            m_nativeDocManagerReactor->vtbl->RemoveReactor(m_nativeDocManagerReactor, m_cliDocManagerReactor);
            Module1.FreeDocManagerReactorHandle((DocManagerReactorHandle*)((long*)m_cliDocManagerReactor + 1));
            NativeMemory.Free(m_cliDocManagerReactor);
            m_cliDocManagerReactor = null;
        }
    }
}
