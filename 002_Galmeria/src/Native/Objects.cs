/*
 * Lays out the host's object service, object, block table record, object and id-mapping iterators
 * and primitives factory as vtable structs, plus empty structs that serve only as typed pointer
 * targets. Open and Create hand back an ICadDbObject through a pointer-to-pointer argument along
 * with a status. ObjectMapping reads ClassName through the ICadDbObject table to choose a wrapper.
 * Derived tables start with the base table, so a derived pointer can be read as an ICadDbObject.
 */
namespace Native
{
    internal unsafe struct IOpenCadObjectService
    {
        public Vtbl* vtbl;

        public struct Vtbl
        {
            /// <summary>
            /// Takes the ObjectId by value plus an int and a byte flag, and writes the opened
            /// object through the fifth argument.
            /// </summary>
            public delegate* unmanaged[Cdecl]<IOpenCadObjectService*, ObjectId, int, byte, ICadDbObject**, ErrorStatus> Open;
        }
    }

    internal unsafe struct ICadDbObject
    {
        public Vtbl* vtbl;

        public struct Vtbl
        {
            /// <summary>
            /// The host's class name of the object, UTF-16.
            /// </summary>
            public delegate* unmanaged[Cdecl]<ICadDbObject*, char*> ClassName;
            public delegate* unmanaged[Cdecl]<ICadDbObject*, ErrorStatus> Close;
        }
    }

    internal unsafe struct IDbBlockTableRecord
    {
        public Vtbl* vtbl;

        public struct Vtbl
        {
            /// <summary>
            /// Embedding the base table first keeps ClassName and Close at the same offsets as in
            /// ICadDbObject.Vtbl. A cast from IDbBlockTableRecord* to ICadDbObject* therefore still
            /// calls them correctly, and the record's own entries follow.
            /// </summary>
            public ICadDbObject.Vtbl Base;
            /// <summary>
            /// Returns the iterator directly, with no status to check.
            /// </summary>
            public delegate* unmanaged[Cdecl]<IDbBlockTableRecord*, IDbObjectIterator*> NewIterator;
            public delegate* unmanaged[Cdecl]<IDbBlockTableRecord*, IDbObjectIterator*, void> DeleteIterator;
        }
    }

    internal unsafe struct IDbObjectIterator
    {
        public Vtbl* vtbl;

        public struct Vtbl
        {
            public delegate* unmanaged[Cdecl]<IDbObjectIterator*, void> Start;
            /// <summary>
            /// A byte rather than bool keeps the signature blittable, since bool has no fixed
            /// native size.
            /// </summary>
            public delegate* unmanaged[Cdecl]<IDbObjectIterator*, byte> Done;
            public delegate* unmanaged[Cdecl]<IDbObjectIterator*, void> Step;
            /// <summary>
            /// Yields the current id by value, eight bytes.
            /// </summary>
            public delegate* unmanaged[Cdecl]<IDbObjectIterator*, ObjectId> ObjectId;
        }
    }

    internal unsafe struct IDbIdMapping
    {
        public Vtbl* vtbl;

        public struct Vtbl
        {
            public delegate* unmanaged[Cdecl]<IDbIdMapping*, IDbIdMappingIterator*> NewIterator;
            public delegate* unmanaged[Cdecl]<IDbIdMapping*, IDbIdMappingIterator*, void> DeleteIterator;
        }
    }

    internal unsafe struct IDbIdMappingIterator
    {
        public Vtbl* vtbl;

        public struct Vtbl
        {
            public delegate* unmanaged[Cdecl]<IDbIdMappingIterator*, void> Start;
            public delegate* unmanaged[Cdecl]<IDbIdMappingIterator*, byte> Done;
            public delegate* unmanaged[Cdecl]<IDbIdMappingIterator*, void> Step;
            /// <summary>
            /// Writes a pair of ids through two out pointers, so the caller supplies storage for
            /// both.
            /// </summary>
            public delegate* unmanaged[Cdecl]<IDbIdMappingIterator*, ObjectId*, ObjectId*, void> Pair;
        }
    }

    // Interfaces of the host's objects that the layer does not call through.
    internal struct ICadDbEntity { }
    internal struct IDbText { }
    internal struct IDbPolyline { }
    internal struct IDb2DPolyline { }
    internal struct IDb3DPolyline { }
    internal struct IDb3DSolid { }
    internal struct IDbPolyFaceMesh { }
    internal struct IDbFaceRecord { }
    internal struct IDbVertex { }
    internal struct IDbPolyFaceMeshVertex { }
    internal struct IDbPolygonMeshVertex { }
    internal struct IDbAbstractViewTableRecord { }
    internal struct IDbViewportTableRecord { }
    internal struct IDbSurface { }
    internal struct IDbImage { }
    internal struct IDbRasterImage { }
    internal struct IDbWipeout { }
    internal struct IDbLayerTable { }
    internal struct IDbLineTypeTable { }
    internal struct IDbTextStyleTable { }
    internal struct IDummyDbEntity { }
    internal struct IDummyDbObject { }
    internal struct IDbFiler { }
    internal struct IGiGeometry { }
    internal struct IGiViewportGeometry { }
    internal struct IGiWorldGeometry { }
}

namespace Native
{
    internal struct IDbMTextCookie { }
    internal struct IDbMTextCookieFactory { }

    internal unsafe struct IDocManagerReactor
    {
        public Vtbl* vtbl;

        public struct Vtbl
        {
            /// <summary>
            /// Add and remove take the same CLI-side reactor pointer type.
            /// </summary>
            public delegate* unmanaged[Cdecl]<IDocManagerReactor*, CLI.IDocManagerReactor*, ErrorStatus> AddReactor;
            public delegate* unmanaged[Cdecl]<IDocManagerReactor*, CLI.IDocManagerReactor*, ErrorStatus> RemoveReactor;
        }
    }

    internal unsafe struct IEditorReactor
    {
        public Vtbl* vtbl;

        public struct Vtbl
        {
            public delegate* unmanaged[Cdecl]<IEditorReactor*, CLI.IEditorReactor*, ErrorStatus> AddReactor;
            public delegate* unmanaged[Cdecl]<IEditorReactor*, CLI.IEditorReactor*, ErrorStatus> RemoveReactor;
        }
    }
}

namespace Native
{
    internal unsafe struct ICadPrimitivesFactory
    {
        public Vtbl* vtbl;

        public struct Vtbl
        {
            /// <summary>
            /// Makes an object of a registered class, the counterpart of a managed one.
            /// </summary>
            public delegate* unmanaged[Cdecl]<ICadPrimitivesFactory*, CadObjectDescriptor, ICadDbObject**, ErrorStatus> Create;
        }
    }

    internal struct IMc3DPartsManipulator { }
    internal struct IMcFlattenService { }
}
