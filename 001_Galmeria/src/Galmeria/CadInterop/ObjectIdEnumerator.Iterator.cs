/*
 * Adapts the host's object iterator to the enumerator pattern: the first MoveNext only checks
 * Done, later ones step first.
 */
using Galmeria.CadInterop.Objects.Primitives;

namespace Galmeria.CadInterop
{
    /// <summary>
    /// Walks the host's object iterator, which starts on its first object.
    /// </summary>
    internal partial class ObjectIdEnumerator
    {
        /// <summary>
        /// Read from the iterator on every access and copied into the layer's own ObjectId.
        /// </summary>
        public unsafe ObjectId Current => new ObjectId(m_iterator->vtbl->ObjectId(m_iterator).Handle);

        public unsafe bool MoveNext()
        {
            if (m_firstMoveNext)
                m_firstMoveNext = false;
            else
                m_iterator->vtbl->Step(m_iterator);
            // Zero from Done means an object is there.
            return m_iterator->vtbl->Done(m_iterator) == 0;
        }

        public unsafe void Reset()
        {
            m_iterator->vtbl->Start(m_iterator);
            m_firstMoveNext = true;
        }
    }
}
