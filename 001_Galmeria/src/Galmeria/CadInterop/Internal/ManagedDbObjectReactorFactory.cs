/*
 * Creates and disposes managed database-object reactors that share this factory's environment
 * provider and logger. Create returns a fresh reactor on every call and keeps no record of it. The
 * caller therefore owns each instance until it passes it back to Delete, which disposes it.
 */
using Galmeria.CadInterop.Reactors.ObjectReactors;
using Galmeria.Common.Logging;

namespace Galmeria.CadInterop.Internal
{
    internal sealed class ManagedDbObjectReactorFactory : Galmeria.Scaffolding.Disposable
    {
        internal ManagedDbObjectReactorFactory(CadEnvironmentInternalProvider environmentProvider, ILogger logger)
        {
            this.m_environmentProvider = environmentProvider;
            this.m_logger = logger;
            try
            {
                Guard.ThrowIf.Argument.IsNull(environmentProvider, nameof(environmentProvider));
                Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        internal DbObjectReactorInternal Create()
        {
            ThrowIfDisposed();

            return new DbObjectReactorInternal(this.m_environmentProvider, this.m_logger);
        }

        internal void Delete(DbObjectReactorInternal dbObjectReactorInternal)
        {
            // A null argument is rejected before the disposal check, so it is reported even after
            // this factory is disposed.
            Guard.ThrowIf.Argument.IsNull(dbObjectReactorInternal, nameof(dbObjectReactorInternal));
            ThrowIfDisposed();

            if (dbObjectReactorInternal is not null)
                dbObjectReactorInternal.Dispose();
        }

        private CadEnvironmentInternalProvider m_environmentProvider;

        private ILogger m_logger;
    }
}
