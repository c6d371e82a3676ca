using System.Collections;

using Galmeria.CadInterop.Objects.Primitives;

namespace Galmeria.CadInterop
{
    //  This class just holds onto the delegate(s) that the Enumerator(s) it produces
    //  need in order for the underlying domain specific type to be able to create and dispose of the
    //  corresponding Native Iterator class

    internal sealed class DbObjectEnumerable : IDbObjectEnumerable
    {

        private CreateDbObjectIteratorDelegate m_createDelegate;
        private DeleteDbObjectIteratorDelegate m_deleteCallback;

        internal DbObjectEnumerable(CreateDbObjectIteratorDelegate createDelegate, DeleteDbObjectIteratorDelegate deleteCallback)
        {
            m_createDelegate = createDelegate;
            m_deleteCallback = deleteCallback;
            Guard.ThrowIf.Argument.IsNull(createDelegate, nameof(createDelegate));
            Guard.ThrowIf.Argument.IsNull(deleteCallback, nameof(deleteCallback));
        }

        /// <summary>
        /// Each call makes a new native iterator through the stored delegates; callers must dispose
        /// the enumerator (foreach does this) or that iterator is never deleted.
        /// </summary>
        public IEnumerator<ObjectId> GetEnumerator()
        {
            return new ObjectIdEnumerator(m_createDelegate, m_deleteCallback);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
