/*
 * Exposes the native document manager's documents as managed ICadDocument objects, checking
 * disposal before each lookup. GetDocuments walks the host's documents through a
 * DocumentEnumerable fed with the document caching factory and a pair of iterator create and
 * delete callbacks. Single lookups by ObjectId go through GetDocument.
 */
using System.Collections.Generic;
using Galmeria.CadInterop;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Services;
using Galmeria.Scaffolding;

internal sealed partial class DocManagerInternal : Disposable, IDocManagerInternal
{
    private unsafe Native.IDocManager* m_docManager;

    private ICadDocumentCachingFactory m_cadDocumentCachingFactory;

    private ICadDatabaseCachingFactory m_databaseCachingFactory;

    internal unsafe DocManagerInternal(
        Native.IDocManager* docManager,
        ICadDocumentCachingFactory cadDocumentCachingFactory,
        ICadDatabaseCachingFactory databaseCachingFactory)
    {
        m_docManager = docManager;
        m_cadDocumentCachingFactory = cadDocumentCachingFactory;
        m_databaseCachingFactory = databaseCachingFactory;

        var isSuccess = false;

        try
        {
            Guard.ThrowIf.Argument.IsNullPointer(
                docManager, nameof(docManager));

            Guard.ThrowIf.Argument.IsNull(
                cadDocumentCachingFactory, nameof(cadDocumentCachingFactory));

            Guard.ThrowIf.Argument.IsNull(
                databaseCachingFactory, nameof(databaseCachingFactory));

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

    public ICadDocument GetDocumentById(ObjectId id)
    {
        ThrowIfDisposed();

        // Only the disposed check happens here, and the lookup itself is left to GetDocument.
        return GetDocument(id);
    }

    public IReadOnlyList<ICadDocument> GetDocuments()
    {
        ThrowIfDisposed();

        unsafe
        {
            // The List constructor enumerates everything at once, so the result is a snapshot
            // taken during this call rather than a live view of the host's documents.
            return
                new List<ICadDocument>(new DocumentEnumerable(
                    m_cadDocumentCachingFactory,
                    CreateDocumentIterator,
                    DeleteDocumentIterator));
        }
    }
}
