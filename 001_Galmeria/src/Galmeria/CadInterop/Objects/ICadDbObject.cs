/*
 * The interfaces here split an object wrapper into a read-only view of its open state, a view that
 * adds Close, and an entity marker on top of that.
 */
namespace Galmeria.CadInterop.Objects
{
    public interface ICadDbObjectReadOnly
    {
        bool IsOpen { get; }

        int OpenCount { get; }
    }

    /// <summary>
    /// Adds Close to the read-only view; DbObject implements it with one host close per call.
    /// </summary>
    public interface ICadDbObject : ICadDbObjectReadOnly
    {
        void Close();
    }

    public interface ICadDbEntity : ICadDbObject
    {
    }

    internal interface ICadDbObjectInternal
    {
        void WasOpened();
    }

    internal interface IDbObjectController
    {
    }

    public interface INativeObjectWrapper
    {
    }

    /// <summary>
    /// Handed out by DbObject.DisableUndoRecording; it names the object it was made for.
    /// </summary>
    public sealed class UndoRecordingCookie
    {
        private readonly ICadDbObject m_object;

        /// <summary>
        /// The cookie keeps the object it was made for.
        /// </summary>
        internal UndoRecordingCookie(ICadDbObject @object)
        {
            m_object = @object;
        }
    }

    internal sealed class CadDatabaseCookie
    {
    }
}
