/*
 * Enumerates ObjectId values over a native object iterator. The iterator comes from a create
 * delegate in the constructor and goes back through a delete callback on Dispose. The callback is
 * stored before the null checks run, and a null pointer from the create delegate throws.
 */
using System.Collections;

using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{
    internal partial class ObjectIdEnumerator : IEnumerator<ObjectId>
    {
        private unsafe Native.IDbObjectIterator* m_iterator;
        private bool m_firstMoveNext;
        private DeleteDbObjectIteratorDelegate m_deleteCallback;

        internal unsafe ObjectIdEnumerator(CreateDbObjectIteratorDelegate createDelegate, DeleteDbObjectIteratorDelegate deleteCallback)
        {
            m_firstMoveNext = true;
            m_deleteCallback = deleteCallback;
            Guard.ThrowIf.Argument.IsNull(createDelegate, nameof(createDelegate));
            Guard.ThrowIf.Argument.IsNull(deleteCallback, nameof(deleteCallback));
            m_iterator = createDelegate();
            Guard.ThrowIf.Field.IsNullPointer(m_iterator, nameof(m_iterator));
        }

        /// <summary>
        /// The callback is nulled after its single call, which makes later Dispose calls do nothing
        /// and deletes the native iterator at most once.
        /// </summary>
        unsafe void DisposeUnmanagedResources()
        {
            if (m_deleteCallback != null)
            {
                m_deleteCallback.Invoke(m_iterator);
                m_deleteCallback = null;
                m_iterator = null;
            }
        }

        object IEnumerator.Current
        {
            get
            {
                return Current;
            }
        }

        /// <summary>
        /// Releasing happens only on the disposing path; a false argument leaves the iterator
        /// alone.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisposeUnmanagedResources();
            }
        }

        /// <summary>
        /// Finalization is suppressed after the explicit release, since no native iterator is left
        /// to free.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

    }
}
