/*
 * Makes one document current for the life of the cookie, and on disposal makes the previously
 * current document current again. When the new and previous documents are the same object, the
 * constructor makes no switch and FreeManagedResources makes no restore, so that case changes
 * nothing.
 */
using Galmeria.CadInterop.Services;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{
    //  This type manages the currentness of a document and the restoration of the previously current
    //  at Dispose time
    internal sealed class CurrentDocumentCookie : Disposable, ICurrentDocumentCookie
    {
        private CadDocument m_newDocument;
        private CadDocument m_previousDocument;

        internal CurrentDocumentCookie(CadDocument newDocument, CadDocument previousDocument)
        {
            m_newDocument = newDocument;
            m_previousDocument = previousDocument;

            // The flag stays false if the null check or MakeCurrent throws, so the finally block
            // disposes the half-built cookie before the exception leaves the constructor.
            bool constructorSucceeded = false;
            try
            {
                Guard.ThrowIf.Argument.IsNull(newDocument, nameof(newDocument));

                if (m_newDocument == m_previousDocument)
                {
                    constructorSucceeded = true;
                    return;
                }
                // Passes true only when there was no previously current document.
                m_newDocument.MakeCurrent(m_previousDocument == null);
                constructorSucceeded = true;
            }
            finally
            {
                if(constructorSucceeded == false)
                {
                    Dispose();
                }
            }
        }

        protected sealed override void FreeManagedResources()
        {
            if (m_newDocument != m_previousDocument)
            {
                // With no previous document there is nothing to restore, so disposal leaves the
                // new document current.
                if (m_previousDocument != null)
                {
                    m_previousDocument.MakeCurrent(false);
                }
            }
        }

    }
}
