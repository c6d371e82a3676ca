/*
 * Wraps a native document pointer behind managed accessors that fail once the object is disposed
 * or marked closed. The selection set manager is built once in the constructor. Database and
 * InputPointManager instead ask the native vtable on each access and pass the returned pointer to
 * caching factories for a managed wrapper. WasClosed only sets a flag, and from then on
 * NativeInstance, and every member that goes through it, throws DocumentWasClosedException.
 */
using System;
using Galmeria.CadInterop.Exceptions;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.Scaffolding;

internal sealed class CadDocument : Disposable, ICadDocument
{
    /// <summary>
    /// Set by WasClosed and never cleared here, so closing is one-way.
    /// </summary>
    private bool m_wasClosed;

    private unsafe Native.ICadDocument* m_document;

    private IInputPointManagerCachingFactory m_inputPointManagerCachingFactory;

    private ICadDatabaseCachingFactory m_cadDatabaseCachingFactory;

    private ISelectionSetManager m_selectionSetManager;

    internal unsafe CadDocument(
        Native.ICadDocument* document,
        IInputPointManagerCachingFactory inputPointManagerCachingFactory,
        ICadDatabaseCachingFactory cadDatabaseCachingFactory,
        ISelectionSetManagerFactory selectionSetManagerFactory)
    {
        m_wasClosed = false;
        m_document = document;
        m_inputPointManagerCachingFactory = inputPointManagerCachingFactory;
        m_cadDatabaseCachingFactory = cadDatabaseCachingFactory;

        // It becomes true only after every guard passes, and a false value in finally means
        // construction failed.
        var isSuccess = false;

        try
        {
            Guard.ThrowIf.Argument.IsNullPointer(
                document, nameof(document));

            Guard.ThrowIf.Argument.IsNull(
                inputPointManagerCachingFactory, 
                nameof(inputPointManagerCachingFactory));

            Guard.ThrowIf.Argument.IsNull(
                cadDatabaseCachingFactory, 
                nameof(cadDatabaseCachingFactory));

            Guard.ThrowIf.Argument.IsNull(
                selectionSetManagerFactory,
                nameof(selectionSetManagerFactory));

            // This call can also throw, and it sits inside the try so that a failure still
            // disposes the half-built object.
            m_selectionSetManager = selectionSetManagerFactory.Get(
                m_document);

            isSuccess = true;
        }
        finally
        {
            if (!isSuccess)
            {
                Dispose();
            }
        }
    }

    public ISelectionSetManager SelectionSetManager
    {
        get
        {
            ThrowIfDisposed();

            ThrowIfClosed();

            return m_selectionSetManager;
        }
    }

    /// <summary>
    /// NativeInstance performs the disposed and closed checks before the vtable call is made.
    /// </summary>
    public unsafe ICadDatabase Database => m_cadDatabaseCachingFactory.Get(NativeInstance()->vtbl->Database(m_document));

    public unsafe IInputPointManager InputPointManager => m_inputPointManagerCachingFactory.Get(NativeInstance()->vtbl->InputPointManager(m_document));

    /// <summary>
    /// Asks the host to make this document current.
    /// </summary>
    internal unsafe void MakeCurrent(bool activate)
    {
        // The flag crosses to native code as a byte, 1 for true and 0 for false; a failing status
        // becomes an exception through Throw.IfFail.
        Throw.IfFail(NativeInstance()->vtbl->MakeCurrent(m_document, activate ? (byte)1 : (byte)0));
    }

    public void WasClosed()
    {
        m_wasClosed = true;
    }

    internal unsafe Native.ICadDocument* NativeInstance()
    {
        ThrowIfDisposed();

        ThrowIfClosed();

        return m_document;
    }

    /// <summary>
    /// Releases only the selection set manager, and only when it implements IDisposable; the native
    /// document pointer is not freed here.
    /// </summary>
    protected sealed override void FreeUnmanagedResources()
    {
        if (m_selectionSetManager is IDisposable disposableSelectionSetManager)
            disposableSelectionSetManager.Dispose();
    }

    private void ThrowIfClosed()
    {
        if (m_wasClosed)
            throw new DocumentWasClosedException();
    }
}
