/*
 * Builds selection set managers for native document pointers. The constructor requires an
 * environment provider, a logger and a database caching factory, and keeps them for the factory's
 * lifetime. If any of them is null, the object disposes itself and the argument exception
 * propagates.
 */
using Galmeria.CadInterop.Input.SelectionSets;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.Common.Logging;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{
    /// <summary>
    /// Класс предназначен для создания нескольких <see
    /// cref="Input.SelectionSets.SelectionSetManagerInternal" /> или <see
    /// cref="Input.SelectionSets.PickFirstSelectionSetManagerInternal" /> Централизует работу с триггером для
    /// нотификации об изменениях SelectionSet.
    /// </summary>
    /// <seealso cref="Disposable" />
    /// <seealso cref="ISelectionSetManagerFactory" />
    internal sealed class SelectionSetManagerFactory : Disposable, ISelectionSetManagerFactory
    {
        private ICadDatabaseCachingFactory m_cadDatabaseCachingFactory;
        private CadEnvironmentInternalProvider m_environmentProvider;
        private ILogger m_logger;


        internal SelectionSetManagerFactory(CadEnvironmentInternalProvider environmentProvider, ILogger logger, ICadDatabaseCachingFactory cadDatabaseCachingFactory)
        {
            m_environmentProvider = environmentProvider;
            m_logger = logger;
            m_cadDatabaseCachingFactory = cadDatabaseCachingFactory;

            try
            {
                Guard.ThrowIf.Argument.IsNull(environmentProvider, nameof(environmentProvider));
                Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
                Guard.ThrowIf.Argument.IsNull(cadDatabaseCachingFactory, nameof(cadDatabaseCachingFactory));
            }
            catch
            {
                Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Returns a new SelectionSetManagerInternal on every call, even for the same document
        /// pointer, so callers that need one manager per document must keep it themselves. Only the
        /// document pointer reaches the manager, and it is not checked for null here.
        /// </summary>
        public unsafe ISelectionSetManager Get(Native.ICadDocument* document)
        {
            ThrowIfDisposed();
            return new SelectionSetManagerInternal(document);
        }
    }
}
