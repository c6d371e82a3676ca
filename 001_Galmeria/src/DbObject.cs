/*
 * Wraps a native database object pointer, tracks how many times it has been opened, and hands out
 * undo-recording cookies. The constructor creates a native wrapper around the pointer and keeps
 * the database caching factory for later use.
 */
using Galmeria.CadInterop.CLI.x64;
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.CustomObjects;
using Galmeria.CadInterop.Objects.Primitives;

[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1001")]
internal partial class DbObject : ICadDbObject, ICadDbObjectInternal, IDbObjectController
{
    internal unsafe DbObject(Native.ICadDbObject* @object, ICadDatabaseCachingFactory databaseFactory)
    {
        // Every field is set before the guards run. A null pointer or factory still throws, but
        // only after the wrapper has been created.
        m_openCounter = 0;
        m_nativeObjectWrapper = new NativeObjectWrapper(@object);
        m_databaseCookie = null;
        m_object = @object;
        m_databaseFactory = databaseFactory;
        Guard.ThrowIf.Argument.IsNullPointer(@object, "object");
        Guard.ThrowIf.Argument.IsNull(databaseFactory, "databaseFactory");
    }

    public virtual INativeObjectWrapper NativeObject
    {
        get
        {
            return m_nativeObjectWrapper;
        }
    }

    public virtual bool IsOpen
    {
        get
        {
            // The object counts as open while the counter is above zero. WasOpened is the only
            // member here that changes the counter, and it only increases it.
            return m_openCounter > 0;
        }
    }

    public virtual int OpenCount
    {
        get
        {
            return m_openCounter;
        }
    }

    public virtual void WasOpened()
    {
        m_openCounter++;
    }

    public virtual UndoRecordingCookie DisableUndoRecording()
    {
        // The returned cookie is built around this object, so undo recording is tied to this
        // particular wrapper.
        return new UndoRecordingCookie(this);
    }

    int                                 m_openCounter;
    NativeObjectWrapper                 m_nativeObjectWrapper;
    /// <summary>
    /// The database cookie starts as null in the constructor.
    /// </summary>
    CadDatabaseCookie                   m_databaseCookie;
    unsafe Native.ICadDbObject*         m_object;
    ICadDatabaseCachingFactory          m_databaseFactory;
}
