/*
 * Holds what mesh conversion of entities needs: the environment provider, a logger and the native
 * converter pointer. All three are validated in the constructor. If any check fails, the partly
 * built object is disposed before the exception is rethrown, because the caller never receives a
 * reference it could dispose itself.
 */
using Galmeria.CadInterop.Meshes;
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Services;
using Galmeria.Common.Logging;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{
    internal sealed unsafe class EntityToMeshConverterInternal : Disposable, IEntityToMeshConverter
    {
        private CadEnvironmentInternalProvider m_environmentProvider;
        private ILogger m_logger;
        private Native.IEntityToMeshConverter* m_entityToMeshConverter;


        internal EntityToMeshConverterInternal(CadEnvironmentInternalProvider environmentProvider,
            ILogger logger,
            Native.IEntityToMeshConverter* entityToMeshConverter)
        {
            m_environmentProvider = environmentProvider;
            m_logger = logger;
            m_entityToMeshConverter = entityToMeshConverter;

            try
            {
                Guard.ThrowIf.Argument.IsNull(environmentProvider, nameof(environmentProvider));
                Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
                Guard.ThrowIf.Argument.IsNullPointer(entityToMeshConverter, nameof(entityToMeshConverter));
            }
            catch
            {
                Dispose(true);
                throw;
            }
        }
    }
}
