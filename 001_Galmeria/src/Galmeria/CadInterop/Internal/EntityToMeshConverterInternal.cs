/*
 * Holds an environment provider, a logger and a native entity-to-mesh converter pointer behind the
 * mesh conversion interface. The constructor stores all three and then checks that none is null.
 * If a check fails, it disposes the partly built instance and rethrows.
 */
using Galmeria.CadInterop.Meshes;
using Galmeria.CadInterop.Services;
using Galmeria.Common.Logging;

#nullable disable

namespace Galmeria.CadInterop.Internal
{
    internal unsafe sealed class EntityToMeshConverterInternal : Scaffolding.Disposable, IEntityToMeshConverter
    {
        internal EntityToMeshConverterInternal(CadEnvironmentInternalProvider environmentProvider,
                                               ILogger logger,
                                               Native.IEntityToMeshConverter* entityToMeshConverter)
        {
            this.m_environmentProvider = environmentProvider;
            this.m_logger = logger;
            this.m_entityToMeshConverter = entityToMeshConverter;
            // Nullable analysis is disabled in this file, so these runtime checks are what keep
            // the fields non-null.
            try
            {
                Guard.ThrowIf.Argument.IsNull(environmentProvider, nameof(environmentProvider));
                Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
                Guard.ThrowIf.Argument.IsNullPointer(entityToMeshConverter, nameof(entityToMeshConverter));
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        private CadEnvironmentInternalProvider m_environmentProvider;

        private ILogger m_logger;

        private Native.IEntityToMeshConverter* m_entityToMeshConverter;
    }
}
