/*
 * Wraps native CAD interface pointers in managed classes and holds helpers that call into the
 * native side. Each Db class hands its native pointer, cast to the type its base constructor
 * takes, up the chain with the caching factory, and keeps the more specific pointer in its own
 * field. MTextInternal holds an MText cookie together with its factory.
 * SendStringToExecuteDelegateHelper stores its arguments now, runs the native call later in
 * Invoke, and keeps the outcome for GetResult. The two register helpers build a managed T through
 * the primitives factory and return its native object pointer.
 */
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.CustomObjects;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Objects.Primitives.Images;
using Galmeria.CadInterop.Objects.Primitives.MText;

internal sealed class DbSurface : DbEntity, Galmeria.CadInterop.Objects.Primitives.IDbSurfaceInternal {
    /// <summary>
    /// The base gets the same pointer viewed as the entity interface, while the field keeps the
    /// surface-typed view, so surface calls need no cast back.
    /// </summary>
    internal unsafe DbSurface(Native.IDbSurface* nativeObject, ICadDatabaseCachingFactory databaseFactory)
        : base((Native.ICadDbEntity*)nativeObject, databaseFactory)
    {
        m_surface = nativeObject;
    }

    private unsafe Native.IDbSurface* m_surface;
}
internal class DbRasterImage : DbImage, Galmeria.CadInterop.Objects.Primitives.Images.IDbRasterImageInternal {
    internal unsafe DbRasterImage(Native.IDbRasterImage* nativeObject, ICadDatabaseCachingFactory databaseFactory)
        : base((Native.IDbImage*)nativeObject, databaseFactory)
    {
        m_dbRasterImage = nativeObject;
    }

    private unsafe Native.IDbRasterImage* m_dbRasterImage;
}
internal sealed class DbFaceRecord : DbEntity, Galmeria.CadInterop.Objects.Primitives.IDbFaceRecordInternal {
    internal unsafe DbFaceRecord(Native.IDbFaceRecord* nativeObject, ICadDatabaseCachingFactory databaseFactory)
        : base((Native.ICadDbEntity*)nativeObject, databaseFactory)
    {
        m_faceRecord = nativeObject;
    }

    private unsafe Native.IDbFaceRecord* m_faceRecord;
    /// <summary>
    /// Returns the stored pointer as given; the constructor does no null check, so this can be
    /// whatever the caller passed.
    /// </summary>
    internal unsafe Native.IDbFaceRecord* NativeFaceRecord() {
        return m_faceRecord;
    }
}
internal sealed class DbPolyFaceMeshVertex : DbVertex, Galmeria.CadInterop.Objects.Primitives.IDbPolyFaceMeshVertexInternal {
    internal unsafe DbPolyFaceMeshVertex(Native.IDbPolyFaceMeshVertex* nativeObject, ICadDatabaseCachingFactory databaseFactory)
        : base((Native.IDbVertex*)nativeObject, databaseFactory)
    {
        m_vertex = nativeObject;
    }

    private unsafe Native.IDbPolyFaceMeshVertex* m_vertex;
    /// <summary>
    /// Gives callers the vertex-typed pointer that the base class only holds as the generic vertex
    /// interface.
    /// </summary>
    internal unsafe Native.IDbPolyFaceMeshVertex* NativeVertex() {
        return m_vertex;
    }
}
internal sealed class DbPolygonMeshVertex : DbVertex, Galmeria.CadInterop.Objects.Primitives.IDbPolygonMeshVertexInternal {
    internal unsafe DbPolygonMeshVertex(Native.IDbPolygonMeshVertex* nativeObject, ICadDatabaseCachingFactory databaseFactory)
        : base((Native.IDbVertex*)nativeObject, databaseFactory)
    {
        m_vertex = nativeObject;
    }

    private unsafe Native.IDbPolygonMeshVertex* m_vertex;
    internal unsafe Native.IDbPolygonMeshVertex* NativeVertex() {
        return m_vertex;
    }
}
internal class DbAbstractViewTableRecord : DbSymbolTableRecord, Galmeria.CadInterop.Objects.Primitives.IDbAbstractViewTableRecordInternal {
    /// <summary>
    /// Symbol table records take the plain object interface, so the pointer is cast all the way
    /// down to that type here.
    /// </summary>
    internal unsafe DbAbstractViewTableRecord(Native.IDbAbstractViewTableRecord* nativeObject, ICadDatabaseCachingFactory databaseFactory)
        : base((Native.ICadDbObject*)nativeObject, databaseFactory)
    {
        m_abstractViewTableRecord = nativeObject;
    }

    private unsafe Native.IDbAbstractViewTableRecord* m_abstractViewTableRecord;
}
internal class DbViewportTableRecord : DbAbstractViewTableRecord, Galmeria.CadInterop.Objects.Primitives.IDbViewportTableRecordInternal {
    internal unsafe DbViewportTableRecord(Native.IDbViewportTableRecord* nativeObject, ICadDatabaseCachingFactory databaseFactory)
        : base((Native.IDbAbstractViewTableRecord*)nativeObject, databaseFactory)
    {
        m_viewportTableRecord = nativeObject;
    }

    private unsafe Native.IDbViewportTableRecord* m_viewportTableRecord;
}
internal sealed class MTextInternal : Galmeria.Scaffolding.Disposable, Galmeria.CadInterop.Objects.Primitives.MText.IMTextInternal {
    private unsafe Native.IDbMTextCookie* m_mTextCookie;
    private unsafe Native.IDbMTextCookieFactory* m_dbMTextCookieFactory;
    internal unsafe MTextInternal(Native.IDbMTextCookie* mTextCookie, Native.IDbMTextCookieFactory* dbMTextCookieFactory) {
        // Both pointers are stored before the guards run, so they are already in place if a guard
        // throws and the object is disposed.
        m_mTextCookie = mTextCookie;
        m_dbMTextCookieFactory = dbMTextCookieFactory;
        // Stays false if either guard throws; the finally block then calls Dispose(true) on the
        // half-built object before the exception leaves the constructor.
        var succeeded = false;
        try
        {
            Guard.ThrowIf.Argument.IsNullPointer(mTextCookie, nameof(mTextCookie));
            Guard.ThrowIf.Argument.IsNullPointer(dbMTextCookieFactory, nameof(dbMTextCookieFactory));
            succeeded = true;
        }
        finally
        {
            if (!succeeded)
            {
                base.Dispose(true);
            }
        }
    }
}
internal sealed class SendStringToExecuteDelegateHelper {
    private unsafe Native.IDocManager* m_nativeDocManager;
    private string m_string;
    private bool m_activate;
    private bool m_wrapUpInactiveDoc;
    private bool m_echoString;
    private bool m_result;
    public unsafe SendStringToExecuteDelegateHelper(Native.IDocManager* nativeDocManager, string @string, bool activate, bool wrapUpInactiveDoc, bool echoString) {
        // The fields are set before the null checks, but a failed check throws before Invoke could
        // ever read them.
        m_nativeDocManager = nativeDocManager;
        m_string = @string;
        m_activate = activate;
        m_wrapUpInactiveDoc = wrapUpInactiveDoc;
        m_echoString = echoString;
        Guard.ThrowIf.Argument.IsNullPointer(nativeDocManager, nameof(nativeDocManager));
        Guard.ThrowIf.Argument.IsNull(@string, nameof(@string));
    }
    /// <summary>
    /// Asks the host's document manager to execute the string; runs on the dispatcher.
    /// </summary>
    public unsafe void Invoke() {
        // Pins the managed string so the native side gets a stable pointer to its characters,
        // which is only valid inside this block.
        fixed (char* @string = m_string) {
            // Each flag goes to native code as byte 1 or 0, and any nonzero return is stored as
            // true.
            m_result = m_nativeDocManager->vtbl->SendStringToExecute(m_nativeDocManager, @string, m_activate ? (byte)1 : (byte)0,
                m_wrapUpInactiveDoc ? (byte)1 : (byte)0, m_echoString ? (byte)1 : (byte)0) != 0;
        }
    }
    /// <summary>
    /// Reads false until Invoke has run, then holds the outcome of the last call.
    /// </summary>
    public bool GetResult() {
        return m_result;
    }
}
internal sealed class CadDbEntityRegisterHelper<T> where T : Galmeria.CadInterop.Objects.CustomObjects.CadDbEntityBase {
    private ICadPrimitivesFactoryInternal m_cadPrimitivesFactoryInternal;
    public CadDbEntityRegisterHelper(ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal) {
        m_cadPrimitivesFactoryInternal = cadPrimitivesFactoryInternal;
    }
    /// <summary>
    /// The entity counterpart of CreateCadDbObject: a new managed T, handed back as its native entity.
    /// </summary>
    public unsafe Native.ICadDbEntity* CreateCadDbEntity() {
        // The object pointer from ToCadDbObject is cast to the entity interface that the caller
        // receives.
        return (Native.ICadDbEntity*)m_cadPrimitivesFactoryInternal.CreateEntity<T>().ToCadDbObject();
    }
}
internal sealed class CadDbObjectRegisterHelper<T> where T : Galmeria.CadInterop.Objects.CustomObjects.CadDbObjectBase {
    private ICadPrimitivesFactoryInternal m_cadPrimitivesFactoryInternal;
    public CadDbObjectRegisterHelper(ICadPrimitivesFactoryInternal cadPrimitivesFactoryInternal) {
        m_cadPrimitivesFactoryInternal = cadPrimitivesFactoryInternal;
    }
    /// <summary>
    /// Creates a new managed T through the factory and returns it as its native object pointer
    /// without a cast.
    /// </summary>
    public unsafe Native.ICadDbObject* CreateCadDbObject() {
        return m_cadPrimitivesFactoryInternal.CreateObject<T>().ToCadDbObject();
    }
}
