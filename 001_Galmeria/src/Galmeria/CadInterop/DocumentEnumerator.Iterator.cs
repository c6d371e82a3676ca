/*
 * Adapts the host's document iterator to the enumerator pattern: the first MoveNext only checks
 * Done, later ones step first.
 */
using Galmeria.CadInterop.Objects.Primitives;

namespace Galmeria.CadInterop
{
    /// <summary>
    /// Walks the host's document iterator, which starts on its first document.
    /// </summary>
    internal sealed partial class DocumentEnumerator
    {
        /// <summary>
        /// Every read asks the caching factory for the wrapper of the document at the iterator's
        /// position.
        /// </summary>
        public unsafe ICadDocument Current => m_documentFactory.Get(m_iterator->vtbl->Document(m_iterator));

        public unsafe bool MoveNext()
        {
            if (m_first)
                m_first = false;
            else
                m_iterator->vtbl->Step(m_iterator);
            // Zero from Done means a document is there.
            return m_iterator->vtbl->Done(m_iterator) == 0;
        }

        public unsafe void Reset()
        {
            m_iterator->vtbl->Start(m_iterator);
            m_first = true;
        }
    }
}
