/*
 * Wraps a delegate and an optional document so the delegate can be called later with an
 * ApplicationState.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.Scaffolding;


namespace Galmeria.CadInterop
{
    internal sealed class ApplicationDelegateHelper
    {
        private ApplicationContextDelegate m_delegate;
        private ICadDocument m_document;

        public ApplicationDelegateHelper(ApplicationContextDelegate applicationDelegate, ICadDocument document)
        {
            m_delegate = applicationDelegate;
            m_document = document;
        }

        public void Invoke()
        {
            if (m_document != null)
            {
                // With a document, the state wraps a new CadDocumentCookie over it, passing true
                // as its second argument. Without one, the state is built from null.
                var cookie = new CadDocumentCookie(m_document, true);
                var applicationState = new ApplicationState(cookie);
                m_delegate(applicationState);
            }
            else
            {
                var applicationState = new ApplicationState(null);
                m_delegate(applicationState);
            }
        }

    }
}
