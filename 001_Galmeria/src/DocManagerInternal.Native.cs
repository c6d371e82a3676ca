using Galmeria.CadInterop.Objects.Primitives;

/// <summary>
/// The calls into the host's document manager.
/// </summary>
internal sealed partial class DocManagerInternal
{
    /// <summary>
    /// The document the host has current, or null when it has none.
    /// </summary>
    internal unsafe CadDocument CurrentDocument()
    {
        ThrowIfDisposed();

        Native.ICadDocument* document = null;
        Throw.IfFail(m_docManager->vtbl->CurDocument(m_docManager, &document));
        return document == null ? null : m_cadDocumentCachingFactory.Get(document);
    }

    /// <summary>
    /// The document that holds the object with this id, or null when the host has none.
    /// </summary>
    internal unsafe CadDocument GetDocument(ObjectId id)
    {
        ThrowIfDisposed();

        Native.ICadDocument* document = null;
        Throw.IfFail(m_docManager->vtbl->GetDocument(m_docManager, new Native.ObjectId { Handle = id.Handle }, &document));
        return document == null ? null : m_cadDocumentCachingFactory.Get(document);
    }

    private unsafe Native.IDocumentIterator* CreateDocumentIterator()
    {
        return m_docManager->vtbl->NewDocumentIterator(m_docManager);
    }

    private unsafe void DeleteDocumentIterator(Native.IDocumentIterator* iterator)
    {
        m_docManager->vtbl->DeleteDocumentIterator(m_docManager, iterator);
    }
}
