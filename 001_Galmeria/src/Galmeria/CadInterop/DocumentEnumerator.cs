/*
 * Enumerates ICadDocument values over a native document iterator and holds the caching document
 * factory alongside it. The constructor checks all three arguments, creates the iterator through
 * the create delegate, and throws if that returns a null pointer. Dispose gives the iterator back
 * through the delete delegate.
 */
using System.Collections;

using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{
    internal sealed partial class DocumentEnumerator : IEnumerator<ICadDocument>
    {
        private DeleteDocumentIteratorDelegate m_deleteDelegate;
        private ICadDocumentCachingFactory m_documentFactory;
        private unsafe Native.IDocumentIterator* m_iterator;
        private bool m_first;

        public unsafe DocumentEnumerator(NewDocumentIteratorDelegate createDelegate, DeleteDocumentIteratorDelegate deleteDelegate, ICadDocumentCachingFactory cadDocumentCachingFactory)
        {
            m_deleteDelegate = deleteDelegate;
            m_documentFactory = cadDocumentCachingFactory;
            m_first = true;
            Guard.ThrowIf.Argument.IsNull(createDelegate, nameof(createDelegate));
            Guard.ThrowIf.Argument.IsNull(deleteDelegate, nameof(deleteDelegate));
            Guard.ThrowIf.Argument.IsNull(cadDocumentCachingFactory, nameof(cadDocumentCachingFactory));

            m_iterator = createDelegate();
            Guard.ThrowIf.Field.IsNullPointer(m_iterator, nameof(m_iterator));
        }

        /// <summary>
        /// The guard here is on the pointer itself, which is cleared after deletion. Repeated
        /// Dispose calls therefore delete the native iterator at most once.
        /// </summary>
        unsafe void DisposeUnmanagedResources()
        {
            if (m_iterator != null)
            {
                m_deleteDelegate(m_iterator);
                m_iterator = null;
            }
        }

        /// <summary>
        /// Returns the typed Current through the non-generic interface as an object.
        /// </summary>
        object IEnumerator.Current
        {
            get
            {
                return Current;
            }
        }

        /// <summary>
        /// Nothing is released when disposing is false.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisposeUnmanagedResources();
            }
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
