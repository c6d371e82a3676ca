/*
 * Creates input point managers from native manager pointers, one new object per call. The
 * constructor takes the environment provider and the logger. The document caching factory arrives
 * later through a separate setter, so that field is not readonly and stays null until the setter
 * runs.
 */
using Galmeria.CadInterop.Input;
using Galmeria.Common.Logging;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{
    internal class InputPointManagerFactory : Disposable, IInputPointManagerFactory
    {
        private ICadDocumentCachingFactory m_cadDocumentCachingFactory;
        private readonly CadEnvironmentInternalProvider m_environmentProvider;
        private readonly ILogger m_logger;


        internal InputPointManagerFactory(CadEnvironmentInternalProvider environmentProvider, ILogger logger)
        {
            m_environmentProvider = environmentProvider;
            m_logger = logger;

            try
            {
                Guard.ThrowIf.Argument.IsNull(environmentProvider, nameof(environmentProvider));
                Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            }
            catch
            {
                Dispose(true);
                throw;
            }
        }


        /// <summary>
        /// Can be called more than once, and each call replaces the previous factory. A null
        /// argument throws before the disposed check is made.
        /// </summary>
        internal void SetCadDocumentCachingFactory(ICadDocumentCachingFactory cadDocumentCachingFactory)
        {
            Guard.ThrowIf.Argument.IsNull(cadDocumentCachingFactory, nameof(cadDocumentCachingFactory));
            ThrowIfDisposed();
            m_cadDocumentCachingFactory = cadDocumentCachingFactory;
        }


        public unsafe Galmeria.CadInterop.Objects.Primitives.IInputPointManager Create(Native.IInputPointManager* manager)
        {
            ThrowIfDisposed();

            return new InputPointManager(manager);
        }
    }
}
