using System;

using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.CLI.x64
{
    /// <summary>
    /// Implements methods to create <see cref="CadDocument"/> instances.
    /// </summary>
    internal class CadDocumentFactory : Disposable, ICadDocumentFactory
    {
        private IInputPointManagerCachingFactory m_inputPointManagerCachingFactory;
        private ICadDatabaseCachingFactory m_cadDatabaseCachingFactory;
        private ISelectionSetManagerFactory m_selectionSetManagerFactory;

        /// <summary>
        /// Initializes a new instance of <c>CadDocumentFactory</c>.
        /// </summary>
        /// <param name="inputPointManagerCachingFactory">The <see cref="IInputPointManagerCachingFactory"/> instance used to either retrieve or create an input point manager instance.</param>
        /// <param name="cadDatabaseCachingFactory">The <see cref="ICadDatabaseCachingFactory"/> instance used to either retrieve or create a <see cref="CadDatabase"/> instance.</param>
        /// <param name="selectionSetManagerFactory">The <see cref="ISelectionSetManagerFactory"/> instance used to create a selection set manager instance.</param>
        internal CadDocumentFactory(
            IInputPointManagerCachingFactory inputPointManagerCachingFactory,
            ICadDatabaseCachingFactory cadDatabaseCachingFactory,
            ISelectionSetManagerFactory selectionSetManagerFactory)
        {
            // All three fields are assigned before any guard so that Dispose sees the same fields
            // whichever check fails.
            m_inputPointManagerCachingFactory = inputPointManagerCachingFactory;
            m_cadDatabaseCachingFactory = cadDatabaseCachingFactory;
            m_selectionSetManagerFactory = selectionSetManagerFactory;

            Boolean success = false;

            try
            {
                // The guards run in parameter order, so the first null argument is the one
                // reported.
                Guard.ThrowIf.Argument.IsNull(inputPointManagerCachingFactory, nameof(inputPointManagerCachingFactory));
                Guard.ThrowIf.Argument.IsNull(cadDatabaseCachingFactory, nameof(cadDatabaseCachingFactory));
                Guard.ThrowIf.Argument.IsNull(selectionSetManagerFactory, nameof(selectionSetManagerFactory));
                success = true;
            }
            finally
            {
                if (!success)
                {
                    // A failed guard disposes the partially built factory before the exception
                    // leaves the constructor, so no half-built instance escapes.
                    this.Dispose();
                }
            }
        }

        public unsafe CadDocument Create(Native.ICadDocument* nativeDocument)
        {
            this.ThrowIfDisposed();
            return new CadDocument(nativeDocument, m_inputPointManagerCachingFactory, m_cadDatabaseCachingFactory, m_selectionSetManagerFactory);
        }
    }
}
