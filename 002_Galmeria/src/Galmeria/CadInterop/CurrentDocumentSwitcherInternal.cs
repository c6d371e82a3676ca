/*
 * Lets callers work with a given document through a cookie object. The cookie is built from the
 * requested document and from the document that is current when the call is made.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Services;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{
    /// <summary>
    /// Устанавливает текущий активный документ
    /// </summary>
    internal sealed class CurrentDocumentSwitcherInternal : Disposable, ICurrentDocumentSwitcher
    {
        private DocManagerInternal m_docManager;


        internal CurrentDocumentSwitcherInternal(DocManagerInternal docManager)
        {
            m_docManager = docManager;

            try
            {
                Guard.ThrowIf.Argument.IsNull(docManager, nameof(docManager));
            }
            catch
            {
                Dispose(true);
                throw;
            }
        }


        /// <see cref="ICurrentDocumentSwitcher.WorkWith(ICadDocument)" />
        public ICurrentDocumentCookie WorkWith(ICadDocument document)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            ThrowIfDisposed();

            // The current document is read at call time, so the cookie carries the document that
            // was active at the moment of the call. The cast below throws for an ICadDocument that
            // is not a CadDocument.
            CadDocument currentDocument = m_docManager.CurrentDocument();
            return new CurrentDocumentCookie((CadDocument) document, currentDocument);
        }
    }
}
