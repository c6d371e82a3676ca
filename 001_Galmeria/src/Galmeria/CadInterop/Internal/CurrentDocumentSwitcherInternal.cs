/*
 * Produces cookies that pair a target document with the document that is current at the moment of
 * the call, using the document manager for both. One overload takes a document object directly.
 * The other resolves the document from an object id and fails when none is found.
 */
using Galmeria.CadInterop.Services;
using Galmeria.CadInterop.Objects.Primitives;

namespace Galmeria.CadInterop.Internal
{
    internal sealed class CurrentDocumentSwitcherInternal : Scaffolding.Disposable, ICurrentDocumentSwitcherInternal
    {
        #region Constructor

        internal CurrentDocumentSwitcherInternal(DocManagerInternal docManager)
        {
            this.m_docManager = docManager;
            try
            {
                Guard.ThrowIf.Argument.IsNull(docManager, nameof(docManager));
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        #endregion

        #region ICurrentDocumentSwitcherInternal

        public ICurrentDocumentCookie WorkWith(ICadDocument document)
        {
            Guard.ThrowIf.Argument.IsNull(document, nameof(document));
            ThrowIfDisposed();

            CadDocument previousDocument = this.m_docManager.CurrentDocument();
            // The argument must be a CadDocument. Any other ICadDocument implementation makes this
            // cast throw InvalidCastException.
            CadDocument newDocument = (CadDocument)document;
            return new CurrentDocumentCookie(newDocument, previousDocument);
        }

        public ICurrentDocumentCookie WorkWith(ObjectId id)
        {
            ThrowIfDisposed();

            CadDocument previousDocument = this.m_docManager.CurrentDocument();
            CadDocument? newDocument = this.m_docManager.GetDocument(id);
            // A null lookup result throws here under the name document, before any cookie is
            // created.
            Guard.ThrowIf.Variable.IsNull(newDocument, "document");
            return new CurrentDocumentCookie(newDocument, previousDocument);
        }

        #endregion

        #region Fields

        private DocManagerInternal m_docManager;

        #endregion
    }
}
