/*
 * Creates managed CAD entity objects by type, backed by the host's native primitives factory. The
 * constructor takes the native factory pointer plus sixteen managed collaborators: a descriptor
 * keeper, entry factory providers, a database caching factory, a deserialization notifier, an
 * MText creator and several services. It refuses construction if any of them is null. Both
 * CreateEntity overloads check the object's state and pass the requested type to
 * CreateEntityInternal. The generic overload casts the result to T.
 */
using System;
using Galmeria.CadInterop.Objects.CustomObjects;
using Galmeria.CadInterop.Objects.Primitives.Entries.Db3DPolylineEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableRecordEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbDictionaryEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbPolyFaceMeshEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbPolygonMeshEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbSymbolTableEntries;
using Galmeria.CadInterop.Objects.Primitives.MText;
using Galmeria.CadInterop.ParametricModeling;
using Galmeria.CadInterop.Services;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.Objects.Primitives.Internal
{
    /// <summary>
    /// Внутренняя реализация интерфейса <see cref="ICadPrimitivesFactoryInternal"/>.
    /// </summary>
    internal sealed unsafe partial class CadPrimitivesFactoryInternal : Disposable
                                                                       , ICadPrimitivesFactoryInternal
    {
        #region Private fields

        /// <summary>
        /// Native primitives factory pointer; the constructor rejects null.
        /// </summary>
        private Native.ICadPrimitivesFactory* m_cadPrimitivesFactory;

        /// <summary>
        /// Same keeper type that CadDbObjectInheritorRegisterInternal fills with the native
        /// descriptor of each registered class.
        /// </summary>
        private CadObjectDescriptorKeeper m_cadObjectDescriptorKeeper;

        private IDbBlockTableRecordEntryFactoryProvider m_blockTableRecordEntryFactoryProvider;

        private IDbDictionaryEntryFactoryProvider m_dbDictionaryEntryFactoryProvider;

        private ICadDatabaseCachingFactory m_cadDatabaseCachingFactory;

        private IDbObjectDeserializationNotifier m_deserializationNotifier;

        private IDbSymbolTableEntryFactoryProvider m_symbolTableEntryFactoryProvider;

        private IDbBlockTableEntryFactoryProvider m_blockTableEntryFactoryProvider;

        private IDb3DPolylineEntryFactoryProvider m_polylineEntryFactoryProvider;

        private IDbPolyFaceMeshEntryFactoryProvider m_polyFaceMeshEntryFactoryProvider;

        private IDbPolygonMeshEntryFactoryProvider m_polygonMeshEntryFactoryProvider;

        private MText.IMTextCreator m_mTextCreator;

        private IOpenCadObjectService m_openCadObjectService;

        private IDocManager m_docManager;

        private IMc3DPartsManipulator m_partsManipulator;

        private ICadDatabaseProviderInternal m_databaseProvider;

        private IMcFlattenService m_mcFlattenService;

        #endregion

        #region Constructor

        /// <summary>
        /// Конструктор
        /// </summary>
        internal CadPrimitivesFactoryInternal(Native.ICadPrimitivesFactory* cadPrimitivesFactory
                                            , CadObjectDescriptorKeeper cadObjectDescriptorKeeper
                                            , IDbBlockTableRecordEntryFactoryProvider blockTableRecordEntryFactoryProvider
                                            , IDbDictionaryEntryFactoryProvider dbDictionaryEntryFactoryProvider
                                            , ICadDatabaseCachingFactory cadDatabaseCachingFactory
                                            , IDbObjectDeserializationNotifier deserializationNotifier
                                            , IDbSymbolTableEntryFactoryProvider symbolTableEntryFactoryProvider
                                            , IDbBlockTableEntryFactoryProvider blockTableEntryFactoryProvider
                                            , IDb3DPolylineEntryFactoryProvider polylineEntryFactoryProvider
                                            , IDbPolyFaceMeshEntryFactoryProvider polyFaceMeshEntryFactoryProvider
                                            , IDbPolygonMeshEntryFactoryProvider polygonMeshEntryFactoryProvider
                                            , IMTextCreator mTextCreator
                                            , IOpenCadObjectService openCadObjectService
                                            , IDocManager docManager
                                            , IMc3DPartsManipulator partsManipulator
                                            , ICadDatabaseProviderInternal databaseProvider
                                            , IMcFlattenService mcFlattenService)
        {
            // All seventeen values are stored before any guard runs, so a disposal started from
            // the finally block sees exactly what the caller passed, nulls included.
            m_cadPrimitivesFactory = cadPrimitivesFactory;
            m_cadObjectDescriptorKeeper = cadObjectDescriptorKeeper;
            m_blockTableRecordEntryFactoryProvider = blockTableRecordEntryFactoryProvider;
            m_dbDictionaryEntryFactoryProvider = dbDictionaryEntryFactoryProvider;
            m_cadDatabaseCachingFactory = cadDatabaseCachingFactory;
            m_deserializationNotifier = deserializationNotifier;
            m_symbolTableEntryFactoryProvider = symbolTableEntryFactoryProvider;
            m_blockTableEntryFactoryProvider = blockTableEntryFactoryProvider;
            m_polylineEntryFactoryProvider = polylineEntryFactoryProvider;
            m_polyFaceMeshEntryFactoryProvider = polyFaceMeshEntryFactoryProvider;
            m_polygonMeshEntryFactoryProvider = polygonMeshEntryFactoryProvider;
            m_mTextCreator = mTextCreator;
            m_openCadObjectService = openCadObjectService;
            m_docManager = docManager;
            m_partsManipulator = partsManipulator;
            m_databaseProvider = databaseProvider;
            m_mcFlattenService = mcFlattenService;

            bool isInitialized = false;

            try
            {
                // The guards run in parameter order, so when several dependencies are null, the
                // first one checked is the one named in the exception.
                Guard.ThrowIf.Argument.IsNullPointer(cadPrimitivesFactory, nameof(cadPrimitivesFactory));
                Guard.ThrowIf.Argument.IsNull(cadObjectDescriptorKeeper, nameof(cadObjectDescriptorKeeper));
                Guard.ThrowIf.Argument.IsNull(blockTableRecordEntryFactoryProvider, nameof(blockTableRecordEntryFactoryProvider));
                Guard.ThrowIf.Argument.IsNull(dbDictionaryEntryFactoryProvider, nameof(dbDictionaryEntryFactoryProvider));
                Guard.ThrowIf.Argument.IsNull(cadDatabaseCachingFactory, nameof(cadDatabaseCachingFactory));
                Guard.ThrowIf.Argument.IsNull(deserializationNotifier, nameof(deserializationNotifier));
                Guard.ThrowIf.Argument.IsNull(symbolTableEntryFactoryProvider, nameof(symbolTableEntryFactoryProvider));
                Guard.ThrowIf.Argument.IsNull(blockTableEntryFactoryProvider, nameof(blockTableEntryFactoryProvider));
                Guard.ThrowIf.Argument.IsNull(polylineEntryFactoryProvider, nameof(polylineEntryFactoryProvider));
                Guard.ThrowIf.Argument.IsNull(polyFaceMeshEntryFactoryProvider, nameof(polyFaceMeshEntryFactoryProvider));
                Guard.ThrowIf.Argument.IsNull(polygonMeshEntryFactoryProvider, nameof(polygonMeshEntryFactoryProvider));
                Guard.ThrowIf.Argument.IsNull(mTextCreator, nameof(mTextCreator));
                Guard.ThrowIf.Argument.IsNull(openCadObjectService, nameof(openCadObjectService));
                Guard.ThrowIf.Argument.IsNull(docManager, nameof(docManager));
                Guard.ThrowIf.Argument.IsNull(partsManipulator, nameof(partsManipulator));
                Guard.ThrowIf.Argument.IsNull(databaseProvider, nameof(databaseProvider));
                Guard.ThrowIf.Argument.IsNull(mcFlattenService, nameof(mcFlattenService));
                isInitialized = true;
            }
            finally
            {
                if (!isInitialized)
                {
                    // The object disposes itself only on the failure path; the guard's exception
                    // still propagates, because the finally block does not catch it.
                    Dispose(true);
                }
            }
        }

        #endregion

        #region ICadPrimitivesFactoryInternal members

        public CustomObjects.CadDbEntityBase CreateEntity(Type type)
        {
            // The argument check comes before the disposed check, so a null type gives the
            // argument error even after disposal.
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));

            ThrowIfDisposed();

            // The result is whatever CreateEntityInternal builds for the type, typed as
            // CadDbEntityBase.
            return CreateEntityInternal(type);
        }

        public T CreateEntity<T>() where T : CadDbEntityBase
        {
            ThrowIfDisposed();

            // No argument check is needed because typeof(T) is never null; the explicit cast
            // throws InvalidCastException if the created entity is not a T.
            return (T)CreateEntityInternal(typeof(T));
        }

        #endregion
    }
}
