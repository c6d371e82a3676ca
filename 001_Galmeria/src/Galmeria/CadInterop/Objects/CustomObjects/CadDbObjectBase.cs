namespace Galmeria.CadInterop.Objects.CustomObjects
{
    /// <summary>
    /// Base of an add-in's own object class; the primitives factory makes its counterpart in the host.
    /// </summary>
    public abstract unsafe class CadDbObjectBase
    {
        private Native.ICadDbObject* m_cadDbObject;

        internal void SetCadDbObject(Native.ICadDbObject* cadDbObject)
        {
            m_cadDbObject = cadDbObject;
        }

        /// <summary>
        /// The object's counterpart in the host.
        /// </summary>
        internal Native.ICadDbObject* ToCadDbObject()
        {
            return m_cadDbObject;
        }
    }

    public interface ICadDbObjectInheritorRegister
    {
        void RegisterObject<T>() where T : CadDbObjectBase;

        void RegisterEntity<T>() where T : CadDbEntityBase;
    }

    /// <summary>
    /// Base of an add-in's own entity class.
    /// </summary>
    public abstract class CadDbEntityBase : CadDbObjectBase
    {
    }
}
