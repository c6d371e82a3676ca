/*
 * Turns raw host object pointers into managed wrappers and keeps one wrapper per pointer address.
 * A caller passes a native pointer to Map or TryMap, and both go through MapInternal. MapInternal
 * looks the address up in m_mappedObjects; on a miss it asks the host object for its class name
 * and lets Wrap build the matching wrapper. Wrap picks the wrapper class by exact name and hands
 * it the shared caching factory, plus the entry factory providers that container wrappers need. A
 * class name Wrap does not list yields null, which is neither cached nor a T, so Map throws and
 * TryMap returns false.
 */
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
        /// <summary>
        /// Passed to every wrapper Wrap builds, so all wrappers of one mapping share a single
        /// caching factory.
        /// </summary>
        private ICadDatabaseCachingFactory m_cadDatabaseCachingFactory;
        private IDbSymbolTableEntryFactoryProvider m_symbolTableEntryFactoryProvider;
        private IDbBlockTableEntryFactoryProvider m_blockTableEntryFactoryProvider;
        private IDbBlockTableRecordEntryFactoryProvider m_blockTableRecordEntryFactoryProvider;
        private IDbDictionaryEntryFactoryProvider m_dbDictionaryEntryFactoryProvider;
        private IDb3DPolylineEntryFactoryProvider m_polylineEntryFactoryProvider;
        private IDbPolyFaceMeshEntryFactoryProvider m_polyFaceMeshEntryFactoryProvider;
        /// <summary>
        /// Keyed by the native pointer's address. A wrapper is added only after a successful Wrap,
        /// so later maps of the same address return the same instance without calling into the
        /// host.
        /// </summary>
        private Dictionary<nint, ICadDbObject> m_mappedObjects = new Dictionary<nint, ICadDbObject>();

        internal ObjectMapping(ICadDatabaseCachingFactory cadDatabaseCachingFactory,
            IDbSymbolTableEntryFactoryProvider symbolTableEntryFactoryProvider,
            IDbBlockTableEntryFactoryProvider blockTableEntryFactoryProvider,
            IDbBlockTableRecordEntryFactoryProvider blockTableRecordEntryFactoryProvider,
            IDbDictionaryEntryFactoryProvider dbDictionaryEntryFactoryProvider,
            IDb3DPolylineEntryFactoryProvider polylineEntryFactoryProvider,
            IDbPolyFaceMeshEntryFactoryProvider polyFaceMeshEntryFactoryProvider)
        {
            // The fields are set before the checks, so if a check throws they already hold the
            // arguments when the catch disposes the half-built instance.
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
                // Disposes what was stored so far, then rethrows the original exception with its
                // stack intact, so the caller never gets a partly built mapping.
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

            // A null result from MapInternal also fails the is T test, so an object of an
            // unwrapped class ends in InvalidCastException rather than a null return.
            return MapInternal(@object) is T mappedObject
                ? mappedObject
                : throw new InvalidCastException($"The object is not a {typeof(T).Name}");
        }

        /// <summary>
        /// Returns false both when the class is not wrapped and when its wrapper is of another
        /// type. On false, mappedObject keeps the value the caller passed in.
        /// </summary>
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
            // A hit skips the host call for the class name entirely, whatever T the caller asks
            // for.
            if (!m_mappedObjects.TryGetValue((nint)@object, out var mappedObject))
            {
                // new string(char*) copies the UTF-16 name up to its terminating null, so the
                // host's buffer need not outlive this call.
                mappedObject = Wrap(@object, new string(@object->vtbl->ClassName(@object)));
                // Null is not cached, so each map of an unwrapped object asks the host for its
                // class name and runs Wrap again.
                if (mappedObject is not null)
                    m_mappedObjects.Add((nint)@object, mappedObject);
            }
            return mappedObject;
        }

        private ICadDbObject Wrap(Native.ICadDbObject* nativeObject, string className)
        {
            // The match is exact and case sensitive, so a class name that is not listed falls to
            // default and gets null. Example: "DbLayerTable" yields a DbLayerTable over the
            // pointer cast to IDbLayerTable*, with the symbol table entry provider.
            switch (className)
            {
                case "DbText": return new DbText((Native.IDbText*)nativeObject, m_cadDatabaseCachingFactory);
                // DbAttribute is built over the IDbText view, as DbText is.
                case "DbAttribute": return new DbAttribute((Native.IDbText*)nativeObject, m_cadDatabaseCachingFactory);
                case "DbPolyline": return new DbPolyline((Native.IDbPolyline*)nativeObject, m_cadDatabaseCachingFactory);
                case "Db2DPolyline": return new Db2DPolyline((Native.IDb2DPolyline*)nativeObject, m_cadDatabaseCachingFactory);
                // The 3D polyline wrapper also takes its entry factory provider, as do the mesh,
                // table, record and dictionary wrappers below.
                case "Db3DPolyline": return new Db3DPolyline((Native.IDb3DPolyline*)nativeObject, m_cadDatabaseCachingFactory, m_polylineEntryFactoryProvider);
                case "Db3DSolid": return new Db3DSolid((Native.IDb3DSolid*)nativeObject, m_cadDatabaseCachingFactory);
                case "DbPolyFaceMesh": return new DbPolyFaceMesh((Native.IDbPolyFaceMesh*)nativeObject, m_cadDatabaseCachingFactory, m_polyFaceMeshEntryFactoryProvider);
                // DbFace and DbSubDMesh are reached only through the common entity view.
                case "DbFace": return new DbFace((Native.ICadDbEntity*)nativeObject, m_cadDatabaseCachingFactory);
                case "DbSubDMesh": return new DbSubDMesh((Native.ICadDbEntity*)nativeObject, m_cadDatabaseCachingFactory);
                case "DbSurface": return new DbSurface((Native.IDbSurface*)nativeObject, m_cadDatabaseCachingFactory);
                case "DbImage": return new DbImage((Native.IDbImage*)nativeObject, m_cadDatabaseCachingFactory);
                case "DbRasterImage": return new DbRasterImage((Native.IDbRasterImage*)nativeObject, m_cadDatabaseCachingFactory);
                case "DbWipeout": return new DbWipeout((Native.IDbWipeout*)nativeObject, m_cadDatabaseCachingFactory);
                case "DbVertex": return new DbVertex((Native.IDbVertex*)nativeObject, m_cadDatabaseCachingFactory);
                case "DbPolyFaceMeshVertex": return new DbPolyFaceMeshVertex((Native.IDbPolyFaceMeshVertex*)nativeObject, m_cadDatabaseCachingFactory);
                case "DbPolygonMeshVertex": return new DbPolygonMeshVertex((Native.IDbPolygonMeshVertex*)nativeObject, m_cadDatabaseCachingFactory);
                case "DbFaceRecord": return new DbFaceRecord((Native.IDbFaceRecord*)nativeObject, m_cadDatabaseCachingFactory);
                // Symbol tables, block tables, plain symbol table records and dictionaries take
                // the object pointer as given, with no cast.
                case "DbSymbolTable": return new DbSymbolTable(nativeObject, m_cadDatabaseCachingFactory, m_symbolTableEntryFactoryProvider);
                // A block table gets both the symbol table provider and its own block table
                // provider.
                case "DbBlockTable": return new DbBlockTable(nativeObject, m_cadDatabaseCachingFactory, m_symbolTableEntryFactoryProvider, m_blockTableEntryFactoryProvider);
                case "DbLayerTable": return new DbLayerTable((Native.IDbLayerTable*)nativeObject, m_cadDatabaseCachingFactory, m_symbolTableEntryFactoryProvider);
                case "DbLineTypeTable": return new DbLineTypeTable((Native.IDbLineTypeTable*)nativeObject, m_cadDatabaseCachingFactory, m_symbolTableEntryFactoryProvider);
                case "DbTextStyleTable": return new DbTextStyleTable((Native.IDbTextStyleTable*)nativeObject, m_cadDatabaseCachingFactory, m_symbolTableEntryFactoryProvider);
                case "DbSymbolTableRecord": return new DbSymbolTableRecord(nativeObject, m_cadDatabaseCachingFactory);
                case "DbBlockTableRecord": return new DbBlockTableRecord((Native.IDbBlockTableRecord*)nativeObject, m_cadDatabaseCachingFactory, m_blockTableRecordEntryFactoryProvider);
                case "DbAbstractViewTableRecord": return new DbAbstractViewTableRecord((Native.IDbAbstractViewTableRecord*)nativeObject, m_cadDatabaseCachingFactory);
                case "DbViewportTableRecord": return new DbViewportTableRecord((Native.IDbViewportTableRecord*)nativeObject, m_cadDatabaseCachingFactory);
                case "DbDictionary": return new DbDictionary(nativeObject, m_cadDatabaseCachingFactory, m_dbDictionaryEntryFactoryProvider);
                case "DummyDbEntity": return new DummyDbEntity((Native.IDummyDbEntity*)nativeObject, m_cadDatabaseCachingFactory);
                case "DummyDbObject": return new DummyDbObject((Native.IDummyDbObject*)nativeObject, m_cadDatabaseCachingFactory);
                default: return null;
            }
        }
    }
}
