/*
 * Builds CAD entity wrappers from a Type by passing it to CreateEntityInternal. The class holds a
 * native primitives-factory pointer and a set of collaborators: a descriptor keeper and
 * entry-factory providers for block table records, dictionaries, symbol tables and block tables.
 * It also holds a database caching factory, a deserialization notifier, an MText creator, an
 * open-object service, a document manager and a parts manipulator. The constructor checks every
 * argument and disposes the instance if any check fails. Both CreateEntity overloads refuse to
 * work once the factory is disposed.
 */
using System;
using Galmeria.Scaffolding;
using Galmeria.CadInterop.Services;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.ParametricModeling;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableRecordEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbDictionaryEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbSymbolTableEntries;
using Galmeria.CadInterop.Objects.Primitives.MText;
using Galmeria.CadInterop.Objects.CustomObjects;

namespace Galmeria.CadInterop
{
    internal sealed partial class CadPrimitivesFactoryInternal
        : Disposable,
        ICadPrimitivesFactoryInternal
    {
        /// <summary>
        /// All twelve arguments are stored before any check, so a failed check leaves Dispose with
        /// a fully assigned object. The checks run in parameter order, so the first bad argument is
        /// the one reported. For example, if docManager and partsManipulator are both null, the
        /// exception names docManager.
        /// </summary>
        internal unsafe CadPrimitivesFactoryInternal(Native.ICadPrimitivesFactory* cadPrimitivesFactory, CadObjectDescriptorKeeper cadObjectDescriptorKeeper, IDbBlockTableRecordEntryFactoryProvider blockTableRecordEntryFactoryProvider, IDbDictionaryEntryFactoryProvider dbDictionaryEntryFactoryProvider, ICadDatabaseCachingFactory cadDatabaseCachingFactory, IDbObjectDeserializationNotifier deserializationNotifier, IDbSymbolTableEntryFactoryProvider symbolTableEntryFactoryProvider, IDbBlockTableEntryFactoryProvider blockTableEntryFactoryProvider, IMTextCreator mTextCreator, IOpenCadObjectService openCadObjectService, IDocManagerInternal docManager, IMc3DPartsManipulator partsManipulator)
        {
            m_cadPrimitivesFactory = cadPrimitivesFactory;
            m_cadObjectDescriptorKeeper = cadObjectDescriptorKeeper;
            m_blockTableRecordEntryFactoryProvider = blockTableRecordEntryFactoryProvider;
            m_dbDictionaryEntryFactoryProvider = dbDictionaryEntryFactoryProvider;
            m_cadDatabaseCachingFactory = cadDatabaseCachingFactory;
            m_deserializationNotifier = deserializationNotifier;
            m_symbolTableEntryFactoryProvider = symbolTableEntryFactoryProvider;
            m_blockTableEntryFactoryProvider = blockTableEntryFactoryProvider;
            m_mTextCreator = mTextCreator;
            m_openCadObjectService = openCadObjectService;
            m_docManager = docManager;
            m_partsManipulator = partsManipulator;
            bool isSuccess = false;
            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(cadPrimitivesFactory, nameof(cadPrimitivesFactory));
                Guard.ThrowIf.Argument.IsNull(cadObjectDescriptorKeeper, nameof(cadObjectDescriptorKeeper));
                Guard.ThrowIf.Argument.IsNull(blockTableRecordEntryFactoryProvider, nameof(blockTableRecordEntryFactoryProvider));
                Guard.ThrowIf.Argument.IsNull(dbDictionaryEntryFactoryProvider, nameof(dbDictionaryEntryFactoryProvider));
                Guard.ThrowIf.Argument.IsNull(cadDatabaseCachingFactory, nameof(cadDatabaseCachingFactory));
                Guard.ThrowIf.Argument.IsNull(deserializationNotifier, nameof(deserializationNotifier));
                Guard.ThrowIf.Argument.IsNull(symbolTableEntryFactoryProvider, nameof(symbolTableEntryFactoryProvider));
                Guard.ThrowIf.Argument.IsNull(blockTableEntryFactoryProvider, nameof(blockTableEntryFactoryProvider));
                Guard.ThrowIf.Argument.IsNull(mTextCreator, nameof(mTextCreator));
                Guard.ThrowIf.Argument.IsNull(openCadObjectService, nameof(openCadObjectService));
                Guard.ThrowIf.Argument.IsNull(docManager, nameof(docManager));
                Guard.ThrowIf.Argument.IsNull(partsManipulator, nameof(partsManipulator));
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
        /// The argument check runs before the disposal check. A null type passed to a disposed
        /// factory therefore reports the bad argument, not the disposal.
        /// </summary>
        public CadDbEntityBase CreateEntity(Type type)
        {
            Guard.ThrowIf.Argument.IsNull(type, nameof(type));
            ThrowIfDisposed();
            return CreateEntityInternal(type);
        }

        /// <summary>
        /// No null check is needed here, because typeof(T) always yields a Type.
        /// </summary>
        public T CreateEntity<T>()
            where T : CadDbEntityBase
        {
            ThrowIfDisposed();
            // If the created entity is not a T, the cast throws InvalidCastException. A null
            // result passes through as a null T.
            return (T)(object)CreateEntityInternal(typeof(T));
        }

        private unsafe Native.ICadPrimitivesFactory* m_cadPrimitivesFactory;
        private CadObjectDescriptorKeeper m_cadObjectDescriptorKeeper;
        private IDbBlockTableRecordEntryFactoryProvider m_blockTableRecordEntryFactoryProvider;
        private IDbDictionaryEntryFactoryProvider m_dbDictionaryEntryFactoryProvider;
        private ICadDatabaseCachingFactory m_cadDatabaseCachingFactory;
        private IDbObjectDeserializationNotifier m_deserializationNotifier;
        private IDbSymbolTableEntryFactoryProvider m_symbolTableEntryFactoryProvider;
        private IDbBlockTableEntryFactoryProvider m_blockTableEntryFactoryProvider;
        private IMTextCreator m_mTextCreator;
        private IOpenCadObjectService m_openCadObjectService;
        private IDocManagerInternal m_docManager;
        private IMc3DPartsManipulator m_partsManipulator;
    }
}
