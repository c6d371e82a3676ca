/*
 * Bridges managed code to a native CAD and UI layer. It declares delegate signatures for creating
 * and deleting native iterators, managed wrapper classes that each keep a typed native pointer
 * next to the base-class pointer, and interfaces that turn native database and document pointers
 * into managed objects. It also declares many value types whose byte size is fixed by
 * StructLayout, so pointers to them line up with native memory. Each wrapper constructor hands its
 * pointer, cast to the base interface, to the base constructor first, and only then stores the
 * typed copy, so both fields end up naming the same native object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Galmeria.CadInterop;
using Galmeria.CadInterop.Objects.Primitives.Entries.DbSymbolTableEntries;

/// <summary>
/// Signatures only, with no bodies: each create delegate returns a native iterator pointer, and
/// each delete delegate takes one. The iterator types line up in pairs:
/// CreateDbObjectIteratorDelegate returns the IDbObjectIterator* that
/// DeleteDbObjectIteratorDelegate accepts, and CreateIteratorDelegate returns the
/// IDbIdMappingIterator* that DeleteIteratorDelegate accepts.
/// </summary>
internal unsafe delegate Native.IDbObjectIterator* CreateDbObjectIteratorDelegate();
internal unsafe delegate Native.IDbIdMappingIterator* CreateIteratorDelegate();
/// <summary>
/// Because these are unsafe delegates with raw pointer parameters, any method bound to them must be
/// compiled with unsafe code enabled, and it receives the pointer as it is, with no marshalling.
/// </summary>
internal unsafe delegate void DeleteDbObjectIteratorDelegate(Native.IDbObjectIterator* iterator);
internal unsafe delegate void DeleteDocumentIteratorDelegate(Native.IDocumentIterator* iterator);
internal unsafe delegate void DeleteIteratorDelegate(Native.IDbIdMappingIterator* iterator);
/// <summary>
/// Disposable menu wrapper that holds its child menus as managed objects and a raw native menu
/// pointer; nothing in this declaration sets either field.
/// </summary>
internal sealed class ContextMenu : Galmeria.Scaffolding.Disposable, Galmeria.CadInterop.EditorContextMenu.IContextMenuInternal
{
    /// <summary>
    /// Child wrappers have the same type as their parent, so a menu tree is built from ContextMenu
    /// instances nested in each other's lists.
    /// </summary>
    private List<ContextMenu> m_children;
    /// <summary>
    /// Raw pointer to native memory: the garbage collector neither tracks nor frees what it points
    /// at.
    /// </summary>
    private unsafe CMenu* m_pMenu;
}
internal class DbImage : DbEntity, Galmeria.CadInterop.Objects.Primitives.Images.IDbImageInternal
{
    /// <summary>
    /// The base constructor receives the same native object, viewed as ICadDbEntity*. It runs
    /// before the field assignment below, so the base class never sees m_dbImage set.
    /// </summary>
    internal unsafe DbImage(Native.IDbImage* nativeObject, ICadDatabaseCachingFactory databaseFactory)
        : base((Native.ICadDbEntity*)nativeObject, databaseFactory)
    {
        // Keeps the DbImage-specific view of the pointer so that members of this class can reach
        // image operations without casting down from the base pointer again.
        m_dbImage = nativeObject;
    }

    private unsafe Native.IDbImage* m_dbImage;
}
internal sealed class DbLayerTable : DbSymbolTable, Galmeria.CadInterop.Objects.Primitives.IDbLayerTableInternal
{
    /// <summary>
    /// Like the other symbol table wrappers, this one passes a symbol table entry factory provider
    /// to DbSymbolTable as well as the caching database factory; the entity wrappers pass only the
    /// database factory.
    /// </summary>
    internal unsafe DbLayerTable(Native.IDbLayerTable* nativeObject, ICadDatabaseCachingFactory databaseFactory, IDbSymbolTableEntryFactoryProvider symbolTableEntryFactoryProvider)
        : base((Native.ICadDbObject*)nativeObject, databaseFactory, symbolTableEntryFactoryProvider)
    {
        // The stored pointer and the pointer given to the base are one address under two static
        // types, so they must never be set to different objects.
        m_dbLayerTable = nativeObject;
    }

    private unsafe Native.IDbLayerTable* m_dbLayerTable;
}
internal sealed class DbLineTypeTable : DbSymbolTable, Galmeria.CadInterop.Objects.Primitives.IDbLineTypeTableInternal
{
    /// <summary>
    /// Same pattern as DbLayerTable: the cast to ICadDbObject* changes only the static pointer type
    /// passed to the base, not the address.
    /// </summary>
    internal unsafe DbLineTypeTable(Native.IDbLineTypeTable* nativeObject, ICadDatabaseCachingFactory databaseFactory, IDbSymbolTableEntryFactoryProvider symbolTableEntryFactoryProvider)
        : base((Native.ICadDbObject*)nativeObject, databaseFactory, symbolTableEntryFactoryProvider)
    {
        m_lineTypeTable = nativeObject;
    }

    private unsafe Native.IDbLineTypeTable* m_lineTypeTable;
}
internal sealed class DbTextStyleTable : DbSymbolTable, Galmeria.CadInterop.Objects.Primitives.IDbTextStyleTableInternal
{
    internal unsafe DbTextStyleTable(Native.IDbTextStyleTable* nativeObject, ICadDatabaseCachingFactory databaseFactory, IDbSymbolTableEntryFactoryProvider symbolTableEntryFactoryProvider)
        : base((Native.ICadDbObject*)nativeObject, databaseFactory, symbolTableEntryFactoryProvider)
    {
        m_dbTextStyleTable = nativeObject;
    }

    private unsafe Native.IDbTextStyleTable* m_dbTextStyleTable;
}
internal class DbVertex : DbEntity, Galmeria.CadInterop.Objects.Primitives.IDbVertex
{
    /// <summary>
    /// Vertex wrapper: the base DbEntity receives the pointer as ICadDbEntity*, and this class
    /// keeps the IDbVertex* form.
    /// </summary>
    internal unsafe DbVertex(Native.IDbVertex* nativeObject, ICadDatabaseCachingFactory databaseFactory)
        : base((Native.ICadDbEntity*)nativeObject, databaseFactory)
    {
        m_dbVertex = nativeObject;
    }

    private unsafe Native.IDbVertex* m_dbVertex;
}
internal sealed class DbWipeout : DbRasterImage, Galmeria.CadInterop.Objects.Primitives.Images.IDbWipeoutInternal
{
    /// <summary>
    /// DbWipeout sits one level deeper than the other wrappers: it passes its pointer to the
    /// DbRasterImage constructor, which takes IDbRasterImage* rather than a base entity pointer.
    /// </summary>
    internal unsafe DbWipeout(Native.IDbWipeout* nativeObject, ICadDatabaseCachingFactory databaseFactory)
        : base((Native.IDbRasterImage*)nativeObject, databaseFactory)
    {
        m_dbWipeout = nativeObject;
    }

    private unsafe Native.IDbWipeout* m_dbWipeout;
}
/// <summary>
/// Interface whose Get method turns a native database pointer into the managed ICadDatabase. The
/// wrapper constructors in this file take this interface rather than ICadDatabaseFactory.
/// </summary>
internal interface ICadDatabaseCachingFactory
{
    unsafe Galmeria.CadInterop.Objects.Primitives.ICadDatabase Get(Native.ICadDatabase* database);
}
/// <summary>
/// Declares Create instead of Get for the same native-to-managed mapping, and nothing in this file
/// takes it as a parameter.
/// </summary>
internal interface ICadDatabaseFactory
{
    unsafe Galmeria.CadInterop.Objects.Primitives.ICadDatabase Create(Native.ICadDatabase* database);
}
/// <summary>
/// Counterpart of the database interfaces for documents: Get returns the CadDocument for a native
/// document pointer.
/// </summary>
internal interface ICadDocumentCachingFactory
{
    unsafe CadDocument Get(Native.ICadDocument* nativeDocument);
}
internal interface ICadDocumentFactory
{
    unsafe CadDocument Create(Native.ICadDocument* nativeDocument);
}
/// <summary>
/// Callback contract with a single method that receives a new width and height as plain ints; no
/// units or range are enforced here.
/// </summary>
internal interface ICadPaletteStateMonitorWatcher
{
    void OnSizeChanged(int width, int height);
}
internal sealed class DummyDbEntity : DbEntity, Galmeria.CadInterop.Objects.Primitives.IDummyDbEntity
{
    /// <summary>
    /// Entity wrapper with the same two-step construction as DbVertex: base pointer first, then the
    /// typed copy in m_entity.
    /// </summary>
    internal unsafe DummyDbEntity(Native.IDummyDbEntity* nativeObject, ICadDatabaseCachingFactory databaseFactory)
        : base((Native.ICadDbEntity*)nativeObject, databaseFactory)
    {
        m_entity = nativeObject;
    }

    private unsafe Native.IDummyDbEntity* m_entity;
}
internal sealed partial class DocManagerReactorRegistratorInternal : Galmeria.Scaffolding.Disposable
{
    /// <summary>
    /// Holds a managed reactor, a native reactor pointer and a CLI reactor pointer for the same
    /// registration. The class derives from Disposable, while the raw pointers are outside garbage
    /// collection, so any release of them has to happen through code written for that purpose.
    /// </summary>
    private Galmeria.CadInterop.Reactors.ApplicationReactors.DocManagerReactorInternal m_managedDocManagerReactor;
    private unsafe Native.IDocManagerReactor* m_nativeDocManagerReactor;
    private unsafe CLI.IDocManagerReactor* m_cliDocManagerReactor;
}
internal sealed class DummyDbObject : DbObject, Galmeria.CadInterop.Objects.Primitives.IDummyDbObject
{
    /// <summary>
    /// Object-level counterpart of DummyDbEntity: it derives from DbObject and casts to
    /// ICadDbObject* rather than ICadDbEntity*.
    /// </summary>
    internal unsafe DummyDbObject(Native.IDummyDbObject* nativeObject, ICadDatabaseCachingFactory databaseFactory)
        : base((Native.ICadDbObject*)nativeObject, databaseFactory)
    {
        m_object = nativeObject;
    }

    private unsafe Native.IDummyDbObject* m_object;
}
internal sealed partial class EditorReactorRegistratorInternal : Galmeria.Scaffolding.Disposable
{
    /// <summary>
    /// Same three-field layout as the doc manager registrator, here for editor reactors: managed
    /// reactor, native reactor pointer and CLI reactor pointer.
    /// </summary>
    private Galmeria.CadInterop.Reactors.ApplicationReactors.EditorReactorInternal m_managedEditorReactor;
    private unsafe Native.IEditorReactor* m_nativeEditorReactor;
    private unsafe CLI.IEditorReactor* m_cliEditorReactor;
}
internal sealed class GiViewportGeometry : GiGeometry, Galmeria.CadInterop.Objects.Primitives.IGiViewportGeometry
{
    /// <summary>
    /// Geometry wrappers take no database factory; their base GiGeometry is constructed from the
    /// geometry pointer alone.
    /// </summary>
    internal unsafe GiViewportGeometry(Native.IGiViewportGeometry* geometry)
        : base((Native.IGiGeometry*)geometry)
    {
        m_geometry = geometry;
    }

    private unsafe Native.IGiViewportGeometry* m_geometry;
}
internal sealed class GiWorldGeometry : GiGeometry, Galmeria.CadInterop.Objects.Primitives.IGiWorldGeometry
{
    /// <summary>
    /// World geometry follows the viewport wrapper: the pointer goes to GiGeometry as IGiGeometry*,
    /// and the typed copy is kept in m_geometry.
    /// </summary>
    internal unsafe GiWorldGeometry(Native.IGiWorldGeometry* geometry)
        : base((Native.IGiGeometry*)geometry)
    {
        m_geometry = geometry;
    }

    private unsafe Native.IGiWorldGeometry* m_geometry;
}
/// <summary>
/// Size = 8 fixes the struct at eight bytes whatever fields are declared. NativeCppClass marks it
/// as a native C++ class type, and with no public members, managed code can only hold or pass it,
/// not read inside it.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct OpaqueTypeA
{
    private long m_data;
    /// <summary>
    /// A nested type is a declaration, not a field, so Inner's 24 bytes do not count toward the
    /// outer struct's 8; the two sizes are independent.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [NativeCppClass]
    internal struct Inner
    {
        private long m_data;
    }
}
/// <summary>
/// OpaqueTypeB, C and D repeat A's shape exactly: an 8-byte outer struct and a separate 24-byte
/// nested Inner type.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct OpaqueTypeB
{
    private long m_data;
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [NativeCppClass]
    internal struct Inner
    {
        private long m_data;
    }
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct OpaqueTypeC
{
    private long m_data;
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [NativeCppClass]
    internal struct Inner
    {
        private long m_data;
    }
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct OpaqueTypeD
{
    private long m_data;
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    [NativeCppClass]
    internal struct Inner
    {
        private long m_data;
    }
}
/// <summary>
/// OpaqueTypeE through J are plain 8-byte types with no nested declarations.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct OpaqueTypeE
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct OpaqueTypeF
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct OpaqueTypeG
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct OpaqueTypeH
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct OpaqueTypeI
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct OpaqueTypeJ
{
    private long m_data;
}
/// <summary>
/// From here on, each struct's Size value sets its byte count on its own. The single declared field
/// is smaller than the size (for example, a long of 8 bytes in a 40-byte struct), and the runtime
/// pads the rest.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 40)]
[NativeCppClass]
internal struct CUIntArray
{
    private long m_data;
}
/// <summary>
/// UnsafeValueType marks a value type that holds an unmanaged buffer which could overflow, so the
/// runtime may add overrun checks wherever the struct sits on the stack.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 288)]
[UnsafeValueType]
[NativeCppClass]
internal struct CUserException
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 248)]
[NativeCppClass]
internal struct CView
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 376)]
[NativeCppClass]
internal struct CWinApp
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 136)]
[NativeCppClass]
internal struct CWinThread
{
    private long m_data;
}
/// <summary>
/// A 232-byte struct with two nested 8-byte types; as with OpaqueTypeA, the nested types add
/// nothing to the outer size.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 232)]
[NativeCppClass]
internal struct CWnd
{
    private long m_data;
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct XAccessible
    {
        private long m_data;
    }
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    [NativeCppClass]
    internal struct XAccessibleServer
    {
        private long m_data;
    }
}
[StructLayout(LayoutKind.Sequential, Size = 40)]
[NativeCppClass]
internal struct CWordArray
{
    private long m_data;
}
/// <summary>
/// The reactor, entity and object structs below take a fixed size the same way; the managed reactor
/// and registrator classes in this file refer to their native counterparts only through pointers.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 40)]
[NativeCppClass]
internal struct CadDatabaseLifetimeReactor
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct CadDbEntity
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct CadDbObject
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal partial struct CadPaletteStateMonitor
{
    /// <summary>
    /// Declared partial, so other declarations can add members, but its 24-byte size is set by this
    /// attribute.
    /// </summary>
    private long m_data;
}
/// <summary>
/// Explicit layout requires every field to carry a FieldOffset; removing the attribute on m_data
/// would make this type fail to load.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 8)]
[NativeCppClass]
internal struct ClassesAllowedInStorage
{
    [FieldOffset(0)]
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct CustomGripData
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct CustomOsnapInfo
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct CustomOsnapMode
{
    private long m_data;
}
/// <summary>
/// The Direct2D and Direct3D 10 structs from here match those APIs by size only. For example, this
/// one is 28 bytes even though only a 4-byte int is declared, so code must not read fields through
/// the managed declaration.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 28)]
[UnsafeValueType]
[NativeCppClass]
internal struct D2D1_ARC_SEGMENT
{
    private int m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 24)]
[UnsafeValueType]
[NativeCppClass]
internal struct D2D1_BEZIER_SEGMENT
{
    private float m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 12)]
[UnsafeValueType]
[NativeCppClass]
internal struct D2D1_BITMAP_BRUSH_PROPERTIES
{
    private int m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 16)]
[UnsafeValueType]
[NativeCppClass]
internal struct D2D1_BITMAP_PROPERTIES
{
    private int m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 28)]
[UnsafeValueType]
[NativeCppClass]
internal struct D2D1_BRUSH_PROPERTIES
{
    private int m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 48)]
[UnsafeValueType]
[NativeCppClass]
internal struct D2D1_DRAWING_STATE_DESCRIPTION
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 16)]
[UnsafeValueType]
[NativeCppClass]
internal struct D2D1_ELLIPSE
{
    private float m_data;
}
/// <summary>
/// One of the few structs whose declared field fills the whole size: a single 4-byte int in 4
/// bytes.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct D2D1_FACTORY_OPTIONS
{
    private int m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 20)]
[UnsafeValueType]
[NativeCppClass]
internal struct D2D1_GRADIENT_STOP
{
    private float m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct D2D1_HWND_RENDER_TARGET_PROPERTIES
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 72)]
[UnsafeValueType]
[NativeCppClass]
internal struct D2D1_LAYER_PARAMETERS
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 16)]
[UnsafeValueType]
[NativeCppClass]
internal struct D2D1_LINEAR_GRADIENT_BRUSH_PROPERTIES
{
    private float m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct D2D1_PIXEL_FORMAT
{
    private int m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 16)]
[UnsafeValueType]
[NativeCppClass]
internal struct D2D1_QUADRATIC_BEZIER_SEGMENT
{
    private float m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 24)]
[UnsafeValueType]
[NativeCppClass]
internal struct D2D1_RADIAL_GRADIENT_BRUSH_PROPERTIES
{
    private float m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 28)]
[UnsafeValueType]
[NativeCppClass]
internal struct D2D1_RENDER_TARGET_PROPERTIES
{
    private int m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 24)]
[UnsafeValueType]
[NativeCppClass]
internal struct D2D1_ROUNDED_RECT
{
    private float m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 28)]
[UnsafeValueType]
[NativeCppClass]
internal struct D2D1_STROKE_STYLE_PROPERTIES
{
    private int m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 24)]
[UnsafeValueType]
[NativeCppClass]
internal struct D2D_MATRIX_3X2_F
{
    private int m_data;
    /// <summary>
    /// An explicit-layout 24-byte union nested in the matrix type. FirstView and SecondView are
    /// nested type declarations, not fields, so nothing is actually overlaid in the managed layout.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    [UnsafeValueType]
    [NativeCppClass]
    internal struct Union
    {
        /// <summary>
        /// Offset 0 is the only field position in this union; the rest of its 24 bytes are padding.
        /// </summary>
        [FieldOffset(0)]
        private int m_data;
        [StructLayout(LayoutKind.Sequential, Size = 24)]
        [UnsafeValueType]
        [NativeCppClass]
        internal struct FirstView
        {
            private float m_data;
        }
        [StructLayout(LayoutKind.Sequential, Size = 24)]
        [UnsafeValueType]
        [NativeCppClass]
        internal struct SecondView
        {
            private float m_data;
        }
    }
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct D2D_POINT_2F
{
    private float m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct D2D_POINT_2U
{
    private int m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 16)]
[UnsafeValueType]
[NativeCppClass]
internal struct D2D_RECT_F
{
    private float m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 16)]
[UnsafeValueType]
[NativeCppClass]
internal struct D2D_RECT_U
{
    private int m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct D2D_SIZE_F
{
    private float m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct D2D_SIZE_U
{
    private int m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 20)]
[UnsafeValueType]
[NativeCppClass]
internal struct D3D10_BUFFER_DESC
{
    private int m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 32)]
[UnsafeValueType]
[NativeCppClass]
internal struct D3D10_TEXTURE1D_DESC
{
    private int m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 44)]
[UnsafeValueType]
[NativeCppClass]
internal struct D3D10_TEXTURE2D_DESC
{
    private int m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 36)]
[UnsafeValueType]
[NativeCppClass]
internal struct D3D10_TEXTURE3D_DESC
{
    private int m_data;
}
/// <summary>
/// Size 18 is not a multiple of the 8-byte pointer width, so arrays of this struct step 18 bytes
/// per element, exactly as set, with no rounding.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 18)]
[UnsafeValueType]
[NativeCppClass]
internal struct DLGTEMPLATE
{
    private short m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 32)]
[NativeCppClass]
internal struct DatabaseReactor
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 32)]
[NativeCppClass]
internal struct DbObjectLifetimeReactor
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 32)]
[NativeCppClass]
internal partial struct DbObjectReactor
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct DocManagerReactor
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 64)]
[NativeCppClass]
internal struct EHExceptionRecord
{
    private long m_data;
    /// <summary>
    /// Declared public, but it can be reached no further than its internal containing struct
    /// allows; CLSCompliant(false) excludes it from the Common Language Specification checks.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 32)]
    [NativeCppClass]
    [CLSCompliant(false)]
    public struct EHParameters
    {
        private long m_data;
    }
}
[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct EditorReactor
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 32)]
[NativeCppClass]
internal struct EditorUIContextMenu
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 32)]
[NativeCppClass]
internal struct FLASHWINFO
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 32)]
[NativeCppClass]
internal struct FaceterSettings
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct GiGlyph
{
    private long m_data;
}
/// <summary>
/// The H...__ structs are 4 bytes each, with a single int, and have the same shape as each other.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HBITMAP__
{
    private int m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HBRUSH__
{
    private int m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HDC__
{
    private int m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HDROP__
{
    private int m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HENHMETAFILE__
{
    private int m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HFONT__
{
    private int m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HICON__
{
    private int m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HINSTANCE__
{
    private int m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HKEY__
{
    private int m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HMENU__
{
    private int m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HMETAFILE__
{
    private int m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HPALETTE__
{
    private int m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HPEN__
{
    private int m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HRAWINPUT__
{
    private int m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HRGN__
{
    private int m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HRSRC__
{
    private int m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 4)]
[NativeCppClass]
internal struct HWND__
{
    private int m_data;
}
/// <summary>
/// The I... structs below are 8 bytes each, one long wide, and are opaque to managed code like the
/// rest.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IAccessibleProxy
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IBindCtx
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IBindHost
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IBindStatusCallback
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IBinding
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct ICLRRuntimeHost
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct ICatRegister
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IConnectionPoint
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IConnectionPointContainer
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IControlSiteFactory
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct ICorRuntimeHost
{
    private long m_data;
}
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct ICustomDestinationList
{
    private long m_data;
}
/// <summary>
/// Last of the 8-byte interface-named types; like the others, it can be used only through a pointer
/// or copied as a whole, never read field by field.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct ID2D1Bitmap
{
    private long m_data;
}
