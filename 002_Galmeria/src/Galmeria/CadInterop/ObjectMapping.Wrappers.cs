using Galmeria.CadInterop.CLI.Db;
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.Primitives.Entries.Db3DPolylineEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbBlockTableRecordEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbDictionaryEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbPolyFaceMeshEntries;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbSymbolTableEntries;

namespace Galmeria.CadInterop
{
    /// <summary>
    /// Gives each object of the host one wrapper, of the class that the host's class name names.
    /// </summary>
    internal sealed unsafe partial class ObjectMapping
    {
        private ICadDatabaseCachingFactory m_cadDatabaseCachingFactory;
        private IDbSymbolTableEntryFactoryProvider m_symbolTableEntryFactoryProvider;
        private IDbBlockTableEntryFactoryProvider m_blockTableEntryFactoryProvider;
        private IDbBlockTableRecordEntryFactoryProvider m_blockTableRecordEntryFactoryProvider;
        private IDbDictionaryEntryFactoryProvider m_dbDictionaryEntryFactoryProvider;
        private IDb3DPolylineEntryFactoryProvider m_polylineEntryFactoryProvider;
        private IDbPolyFaceMeshEntryFactoryProvider m_polyFaceMeshEntryFactoryProvider;
        private Dictionary<nint, ICadDbObject> m_mappedObjects = new Dictionary<nint, ICadDbObject>();

        internal ObjectMapping(ICadDatabaseCachingFactory cadDatabaseCachingFactory,
            IDbSymbolTableEntryFactoryProvider symbolTableEntryFactoryProvider,
            IDbBlockTableEntryFactoryProvider blockTableEntryFactoryProvider,
            IDbBlockTableRecordEntryFactoryProvider blockTableRecordEntryFactoryProvider,
            IDbDictionaryEntryFactoryProvider dbDictionaryEntryFactoryProvider,
            IDb3DPolylineEntryFactoryProvider polylineEntryFactoryProvider,
            IDbPolyFaceMeshEntryFactoryProvider polyFaceMeshEntryFactoryProvider)
        {
            m_cadDatabaseCachingFactory = cadDatabaseCachingFactory;
            m_symbolTableEntryFactoryProvider = symbolTableEntryFactoryProvider;
            m_blockTableEntryFactoryProvider = blockTableEntryFactoryProvider;
            m_blockTableRecordEntryFactoryProvider = blockTableRecordEntryFactoryProvider;
            m_dbDictionaryEntryFactoryProvider = dbDictionaryEntryFactoryProvider;
            m_polylineEntryFactoryProvider = polylineEntryFactoryProvider;
            m_polyFaceMeshEntryFactoryProvider = polyFaceMeshEntryFactoryProvider;

            try
            {
                Guard.ThrowIf.Argument.IsNull(cadDatabaseCachingFactory, nameof(cadDatabaseCachingFactory));
                Guard.ThrowIf.Argument.IsNull(symbolTableEntryFactoryProvider, nameof(symbolTableEntryFactoryProvider));
                Guard.ThrowIf.Argument.IsNull(blockTableEntryFactoryProvider, nameof(blockTableEntryFactoryProvider));
                Guard.ThrowIf.Argument.IsNull(blockTableRecordEntryFactoryProvider, nameof(blockTableRecordEntryFactoryProvider));
                Guard.ThrowIf.Argument.IsNull(dbDictionaryEntryFactoryProvider, nameof(dbDictionaryEntryFactoryProvider));
                Guard.ThrowIf.Argument.IsNull(polylineEntryFactoryProvider, nameof(polylineEntryFactoryProvider));
                Guard.ThrowIf.Argument.IsNull(polyFaceMeshEntryFactoryProvider, nameof(polyFaceMeshEntryFactoryProvider));
            }
            catch
            {
                Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Throws InvalidCastException when the object's wrapper is not a <typeparamref name="T"/>.
        /// </summary>
        public T Map<T>(Native.ICadDbObject* @object) where T : ICadDbObject
        {
            ThrowIfDisposed();

            return MapInternal(@object) is T mappedObject
                ? mappedObject
                : throw new InvalidCastException($"The object is not a {typeof(T).Name}");
        }

        public bool TryMap<T>(Native.ICadDbObject* @object, ref T mappedObject) where T : ICadDbObject
        {
            ThrowIfDisposed();

            if (MapInternal(@object) is T mapped)
            {
                mappedObject = mapped;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The object's wrapper, made on first sight; null for a class the layer does not wrap.
        /// </summary>
        private ICadDbObject MapInternal(Native.ICadDbObject* @object)
        {
            if (!m_mappedObjects.TryGetValue((nint)@object, out var mappedObject))
            {
                mappedObject = Wrap(@object, new string(@object->vtbl->ClassName(@object)));
                if (mappedObject is not null)
                    m_mappedObjects.Add((nint)@object, mappedObject);
            }
            return mappedObject;
        }

        private ICadDbObject Wrap(Native.ICadDbObject* o, string className)
        {
            var f = m_cadDatabaseCachingFactory;
            var entity = (Native.ICadDbEntity*)o;
            switch (className)
            {
                case "DbText": return new DbText((Native.IDbText*)o, f);
                case "DbAttribute": return new DbAttribute((Native.IDbText*)o, f);
                case "DbPolyline": return new DbPolyline((Native.IDbPolyline*)o, f);
                case "Db2DPolyline": return new Db2DPolyline((Native.IDb2DPolyline*)o, f);
                case "Db3DPolyline": return new Db3DPolyline((Native.IDb3DPolyline*)o, f, m_polylineEntryFactoryProvider);
                case "Db3DSolid": return new Db3DSolid((Native.IDb3DSolid*)o, f);
                case "DbPolyFaceMesh": return new DbPolyFaceMesh((Native.IDbPolyFaceMesh*)o, f, m_polyFaceMeshEntryFactoryProvider);
                case "DbFace": return new DbFace(entity, f);
                case "DbSubDMesh": return new DbSubDMesh(entity, f);
                case "DbSurface": return new DbSurface((Native.IDbSurface*)o, f);
                case "DbImage": return new DbImage((Native.IDbImage*)o, f);
                case "DbRasterImage": return new DbRasterImage((Native.IDbRasterImage*)o, f);
                case "DbWipeout": return new DbWipeout((Native.IDbWipeout*)o, f);
                case "DbVertex": return new DbVertex((Native.IDbVertex*)o, f);
                case "DbPolyFaceMeshVertex": return new DbPolyFaceMeshVertex((Native.IDbPolyFaceMeshVertex*)o, f);
                case "DbPolygonMeshVertex": return new DbPolygonMeshVertex((Native.IDbPolygonMeshVertex*)o, f);
                case "DbFaceRecord": return new DbFaceRecord((Native.IDbFaceRecord*)o, f);
                case "DbSymbolTable": return new DbSymbolTable(o, f, m_symbolTableEntryFactoryProvider);
                case "DbBlockTable": return new DbBlockTable(o, f, m_symbolTableEntryFactoryProvider, m_blockTableEntryFactoryProvider);
                case "DbLayerTable": return new DbLayerTable((Native.IDbLayerTable*)o, f, m_symbolTableEntryFactoryProvider);
                case "DbLineTypeTable": return new DbLineTypeTable((Native.IDbLineTypeTable*)o, f, m_symbolTableEntryFactoryProvider);
                case "DbTextStyleTable": return new DbTextStyleTable((Native.IDbTextStyleTable*)o, f, m_symbolTableEntryFactoryProvider);
                case "DbSymbolTableRecord": return new DbSymbolTableRecord(o, f);
                case "DbBlockTableRecord": return new DbBlockTableRecord((Native.IDbBlockTableRecord*)o, f, m_blockTableRecordEntryFactoryProvider);
                case "DbAbstractViewTableRecord": return new DbAbstractViewTableRecord((Native.IDbAbstractViewTableRecord*)o, f);
                case "DbViewportTableRecord": return new DbViewportTableRecord((Native.IDbViewportTableRecord*)o, f);
                case "DbDictionary": return new DbDictionary(o, f, m_dbDictionaryEntryFactoryProvider);
                case "DummyDbEntity": return new DummyDbEntity((Native.IDummyDbEntity*)o, f);
                case "DummyDbObject": return new DummyDbObject((Native.IDummyDbObject*)o, f);
                default: return null;
            }
        }
    }
}
