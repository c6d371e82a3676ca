/*
 * Keeps one document wrapper per native document pointer, keyed by address, and builds wrappers
 * through the supplied factory on first request. Every cached wrapper is disposed when the cache
 * is disposed. It uses a plain Dictionary with no locking, so Get expects calls from one thread at
 * a time.
 */
using System;

using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.CLI.x64
{
    internal class CadDocumentCachingFactory : Disposable, ICadDocumentCachingFactory
    {
        private ICadDocumentFactory m_cadDocumentFactory;
        private readonly Dictionary<nint, CadDocument> m_documents = new Dictionary<nint, CadDocument>();

        internal CadDocumentCachingFactory(ICadDocumentFactory cadDocumentFactory)
        {
            m_cadDocumentFactory = cadDocumentFactory;

            Boolean success = false;

            try
            {
                Guard.ThrowIf.Argument.IsNull(cadDocumentFactory, nameof(cadDocumentFactory));

                success = true;
            }
            finally
            {
                if (!success)
                {
                    this.Dispose();
                }
            }
        }

        /// <summary>
        /// One document wrapper per native document: the first call creates it, later calls find it.
        /// </summary>
        public unsafe CadDocument Get(Native.ICadDocument* nativeDocument)
        {
            this.ThrowIfDisposed();

            // On a miss the wrapper is created and then added. The lookup comes first, so the same
            // pointer never reaches Add twice.
            if (!m_documents.TryGetValue((nint)nativeDocument, out var document))
            {
                document = m_cadDocumentFactory.Create(nativeDocument);
                m_documents.Add((nint)nativeDocument, document);
            }
            return document;
        }

        protected override void FreeManagedResources()
        {
            foreach (var document in m_documents.Values)
                document.Dispose();
        }
    }
}
