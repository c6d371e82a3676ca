/*
 * The value types and interfaces through which add-ins see the host's ids, documents, databases
 * and objects. ObjectId, DbIdPair and CadDatabaseId are record structs compared by value, and most
 * of the interfaces declare no members here. The enumerable interfaces yield the ids that the
 * iterator-backed enumerators in this document produce.
 */
namespace Galmeria.CadInterop.Objects.Primitives
{
    /// <summary>
    /// An object's id in the host.
    /// </summary>
    public readonly record struct ObjectId(long Handle);

    /// <summary>
    /// TryOpen passes these to the host as ints, in order: ForRead 0, ForWrite 1, ForNotify 2.
    /// Reordering them changes what the host is asked for.
    /// </summary>
    public enum OpenMode
    {
        ForRead,
        ForWrite,
        ForNotify
    }

    /// <summary>
    /// Two pairs are equal when both their Key and their Value ids are equal.
    /// </summary>
    public readonly record struct DbIdPair(ObjectId Key, ObjectId Value);

    /// <summary>
    /// Compared by Value, so two wrappers reporting the same Value count as the same database.
    /// </summary>
    public readonly record struct CadDatabaseId(long Value);

    /// <summary>
    /// A document gives access to its database, its selection set manager and its input point
    /// manager.
    /// </summary>
    public interface ICadDocument
    {
        ISelectionSetManager SelectionSetManager { get; }

        ICadDatabase Database { get; }

        IInputPointManager InputPointManager { get; }
    }

    /// <summary>
    /// Database reactors are added and removed by reference, so removing one needs the same
    /// instance that was added.
    /// </summary>
    public interface ICadDatabase
    {
        CadDatabaseId Id { get; }

        void AddDatabaseReactor(Reactors.DatabaseReactors.IDatabaseReactor databaseReactor);

        void RemoveDatabaseReactor(Reactors.DatabaseReactors.IDatabaseReactor databaseReactor);
    }

    public interface ISelectionSetManager
    {
    }

    /// <summary>
    /// Context reactors and point monitors are added and removed in pairs by reference, while the
    /// filter is set and removed without being named, unlike the other two.
    /// </summary>
    public interface IInputPointManager
    {
        void AddInputContextReactor(Reactors.InputContextReactors.IInputContextReactor reactor);

        void RemoveInputContextReactor(Reactors.InputContextReactors.IInputContextReactor reactor);

        void AddInputPointMonitor(Reactors.InputPointMonitoring.IInputPointMonitor inputPointMonitor);

        void RemoveInputPointMonitor(Reactors.InputPointMonitoring.IInputPointMonitor inputPointMonitor);

        void SetInputPointFilter(Reactors.InputPointFiltering.IInputPointFilter inputPointfilter);

        void RemoveInputPointFilter();
    }

    /// <summary>
    /// Yields ObjectId values rather than opened objects; opening them goes through the open
    /// service.
    /// </summary>
    public interface IDbObjectEnumerable : IEnumerable<ObjectId>
    {
    }

    /// <summary>
    /// Yields DbIdPair values, each made from the key and value ids the host's iterator reports.
    /// </summary>
    public interface IDbIdMapping : IEnumerable<DbIdPair>
    {
    }

    public interface IDbFiler
    {
    }

    /// <summary>
    /// The symbol table records and the block table record beneath them are ICadDbObject, so each
    /// can be closed.
    /// </summary>
    public interface IDbSymbolTableRecord : ICadDbObject
    {
    }

    public interface IDbBlockTableRecord : IDbSymbolTableRecord
    {
    }

    /// <summary>
    /// The vertex and face record interfaces are entities, so each can be closed like any other
    /// entity.
    /// </summary>
    public interface IDbVertex : ICadDbEntity
    {
    }

    public interface IDb3DPolylineVertex : IDbVertex
    {
    }

    public interface IDbPolyFaceMeshVertex : IDbVertex
    {
    }

    public interface IDbFaceRecord : ICadDbEntity
    {
    }

    public interface IDummyDbEntity : ICadDbEntity
    {
    }

    public interface IDummyDbObject : ICadDbObject
    {
    }

    /// <summary>
    /// Internal marker interfaces with no members, one per kind of object.
    /// </summary>
    internal interface IDbTextInternal { }
    internal interface IDbAttributeInternal { }
    internal interface IDbPolylineInternal { }
    internal interface IDb2DPolylineInternal { }
    internal interface IDb3DPolylineInternal { }
    internal interface IDb3DSolidInternal { }
    internal interface IDbPolyFaceMeshInternal { }
    internal interface IDbFaceInternal { }
    internal interface IDbSubDMeshInternal { }
    internal interface IDbSurfaceInternal { }
    internal interface IDbSymbolTableInternal { }
    internal interface IDbBlockTableInternal { }
    internal interface IDbBlockTableRecordInternal { }
    internal interface IDbDictionaryInternal { }
    internal interface IDbLayerTableInternal { }
    internal interface IDbLineTypeTableInternal { }
    internal interface IDbTextStyleTableInternal { }
    internal interface IDbAbstractViewTableRecordInternal { }
    internal interface IDbViewportTableRecordInternal { }
    internal interface IDbFaceRecordInternal { }
    internal interface IDbPolyFaceMeshVertexInternal { }
    internal interface IDbPolygonMeshVertexInternal { }

    /// <summary>
    /// Viewport and world geometry both derive from IGiGeometry, which declares no members.
    /// </summary>
    public interface IGiGeometry
    {
    }

    public interface IGiViewportGeometry : IGiGeometry
    {
    }

    public interface IGiWorldGeometry : IGiGeometry
    {
    }
}

namespace Galmeria.CadInterop.Objects.Primitives.Images
{
    /// <summary>
    /// Internal marker interfaces for image kinds, with no members.
    /// </summary>
    internal interface IDbImageInternal { }
    internal interface IDbRasterImageInternal { }
    internal interface IDbWipeoutInternal { }
}

namespace Galmeria.CadInterop.Objects.Primitives
{
    using Galmeria.CadInterop.Objects.CustomObjects;

    /// <summary>
    /// Makes the add-in's own objects and entities together with their counterparts in the host.
    /// </summary>
    public interface ICadPrimitivesFactoryInternal
    {
        /// <summary>
        /// The non-generic form returns the base entity type for a Type chosen at run time; the
        /// generic forms return T directly.
        /// </summary>
        CadDbEntityBase CreateEntity(Type type);

        T CreateEntity<T>() where T : CadDbEntityBase;

        T CreateObject<T>() where T : CadDbObjectBase;
    }
}

namespace Galmeria.CadInterop.Objects.Primitives.MText
{
    /// <summary>
    /// An empty public interface, with no members here.
    /// </summary>
    public interface IMTextCreator
    {
    }

    internal interface IMTextInternal
    {
    }
}
