/*
 * Holds an environment provider and a logger given at construction, plus a document caching
 * factory supplied later through SetCadDocumentCachingFactory. Construction checks both
 * constructor arguments and disposes the instance if either is null.
 */
using Galmeria.Common.Logging;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{
    internal class InputPointManagerFactory :
        Disposable,
        IInputPointManagerFactory
    {
        internal InputPointManagerFactory(CadEnvironmentInternalProvider environmentProvider, ILogger logger)
        {
            m_environmentProvider = environmentProvider;
            m_logger = logger;
            bool isSuccess = false;
            try
            {
                Guard.ThrowIf.Argument.IsNull(environmentProvider, nameof(environmentProvider));
                Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    Dispose();
                }
            }
        }

        /// <summary>
        /// The argument check runs before the disposal check. Calling the method again replaces the
        /// earlier factory, and calls are refused once the instance is disposed.
        /// </summary>
        internal void SetCadDocumentCachingFactory(ICadDocumentCachingFactory cadDocumentCachingFactory)
        {
            Guard.ThrowIf.Argument.IsNull(cadDocumentCachingFactory, nameof(cadDocumentCachingFactory));
            ThrowIfDisposed();
            m_cadDocumentCachingFactory = cadDocumentCachingFactory;
        }

        /// <summary>
        /// Stays null until SetCadDocumentCachingFactory has run.
        /// </summary>
        private ICadDocumentCachingFactory? m_cadDocumentCachingFactory;
        private CadEnvironmentInternalProvider m_environmentProvider;
        private ILogger m_logger;
    }
}
