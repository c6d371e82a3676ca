/*
 * Adapts the host's id mapping iterator to the enumerator pattern. Because that iterator already
 * stands on its first pair, the first MoveNext only checks Done, and each later one steps before
 * checking.
 */
using Galmeria.CadInterop.Objects.Primitives;

namespace Galmeria.CadInterop
{
    /// <summary>
    /// Walks the host's id mapping iterator, which starts on its first pair.
    /// </summary>
    internal partial class DbIdMappingEnumerator
    {
        public unsafe DbIdPair Current
        {
            get
            {
                // The pair is read afresh from the iterator on every access; nothing is cached.
                Native.ObjectId key, value;
                m_iterator->vtbl->Pair(m_iterator, &key, &value);
                return new DbIdPair(new ObjectId(key.Handle), new ObjectId(value.Handle));
            }
        }

        public unsafe bool MoveNext()
        {
            if (m_firstMoveNext)
                m_firstMoveNext = false;
            else
                m_iterator->vtbl->Step(m_iterator);
            // Done returning zero means a pair is there, so an empty mapping makes the first
            // MoveNext return false.
            return m_iterator->vtbl->Done(m_iterator) == 0;
        }

        public unsafe void Reset()
        {
            m_iterator->vtbl->Start(m_iterator);
            // After Start the iterator is back on its first pair, so the next MoveNext must not
            // step.
            m_firstMoveNext = true;
        }
    }
}
