/*
 * Makes the managed side of object reactors. Each Create builds a new DbObjectReactorInternal that
 * shares this factory's environment provider and logger, and Delete disposes one.
 * CliDbObjectReactorFactory passes this factory into each unmanaged reactor it constructs.
 */
using Galmeria.CadInterop.Reactors.ObjectReactors;
using Galmeria.Common.Logging;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{

    internal sealed class ManagedDbObjectReactorFactory : Disposable
    {
        private readonly CadEnvironmentInternalProvider m_environmentProvider;
        private readonly ILogger m_logger;


        internal ManagedDbObjectReactorFactory(CadEnvironmentInternalProvider environmentProvider, ILogger logger)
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


        internal DbObjectReactorInternal Create()
        {
            ThrowIfDisposed();

            return new DbObjectReactorInternal(m_environmentProvider, m_logger);
        }


        /// <summary>
        /// Delete only disposes the reactor. Instances are not tracked here, so the caller decides
        /// when each one is passed back.
        /// </summary>
        internal void Delete(DbObjectReactorInternal dbObjectReactorInternal)
        {
            Guard.ThrowIf.Argument.IsNull(dbObjectReactorInternal, nameof(dbObjectReactorInternal));
            ThrowIfDisposed();

            dbObjectReactorInternal?.Dispose();
        }
    }
}
