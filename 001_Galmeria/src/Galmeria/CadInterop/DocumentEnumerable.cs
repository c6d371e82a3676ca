using System.Collections;

using Galmeria.CadInterop.Objects.Primitives;

namespace Galmeria.CadInterop
{
    //  This class just holds onto the delegate(s) that the IEnumerator(s) it produces
    //  need in order for the underlying domain specific type to be able to create and 
    //  manage the corresponding Native Iterator class
    internal sealed class DocumentEnumerable : IEnumerable<ICadDocument>
    {
        private ICadDocumentCachingFactory m_documentFactory;
        private NewDocumentIteratorDelegate m_createDelegate;
        private DeleteDocumentIteratorDelegate m_deleteDelegate;

        internal DocumentEnumerable(ICadDocumentCachingFactory documentFactory, NewDocumentIteratorDelegate createDelegate, DeleteDocumentIteratorDelegate deleteDelegate)
        {
            m_documentFactory = documentFactory;
            m_createDelegate = createDelegate;
            m_deleteDelegate = deleteDelegate;
            Guard.ThrowIf.Argument.IsNull(createDelegate, nameof(createDelegate));
            Guard.ThrowIf.Argument.IsNull(deleteDelegate, nameof(deleteDelegate));
            Guard.ThrowIf.Argument.IsNull(documentFactory, nameof(documentFactory));
        }

        /// <summary>
        /// Each call opens a new native document iterator; dispose the enumerator to free it.
        /// </summary>
        public IEnumerator<ICadDocument> GetEnumerator()
        {
            return new DocumentEnumerator(m_createDelegate, m_deleteDelegate, m_documentFactory);
        }

        public IEnumerator GetEnumeratorBase()
        {
            return GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Passes through GetEnumeratorBase, which ends in the same typed enumerator.
            return GetEnumeratorBase();   
        }
    }
}
