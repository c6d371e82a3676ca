/*
 * Holds the environment provider, logger and database caching factory used for selection set
 * managers. The constructor requires all three. A null in any of them disposes the instance and
 * rethrows, so construction fails.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Services;
using Galmeria.Common.Logging;

#nullable disable

namespace Galmeria.CadInterop.Internal
{
    internal sealed class SelectionSetManagerFactory : Galmeria.Scaffolding.Disposable, ISelectionSetManagerFactory
    {
        internal SelectionSetManagerFactory(CadEnvironmentInternalProvider environmentProvider, ILogger logger, ICadDatabaseCachingFactory cadDatabaseCachingFactory)
        {
            this.m_environmentProvider = environmentProvider;
            this.m_logger = logger;
            this.m_cadDatabaseCachingFactory = cadDatabaseCachingFactory;
            // Fields are assigned first so that the Dispose call in the catch runs against the
            // same fields a completed object would have.
            try
            {
                Guard.ThrowIf.Argument.IsNull(environmentProvider, nameof(environmentProvider));
                Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
                Guard.ThrowIf.Argument.IsNull(cadDatabaseCachingFactory, nameof(cadDatabaseCachingFactory));
            }
            catch
            {
                Dispose();
                throw;
            } 
        }

        private CadEnvironmentInternalProvider m_environmentProvider;

        private ILogger m_logger;

        private ICadDatabaseCachingFactory m_cadDatabaseCachingFactory;
    }
}
