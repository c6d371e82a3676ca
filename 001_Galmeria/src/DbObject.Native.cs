/// <summary>
/// The call into the host that ends one open of the object.
/// </summary>
internal partial class DbObject
{
    public virtual void Close()
    {
        unsafe
        {
            Throw.IfFail(m_object->vtbl->Close(m_object));
        }
        m_openCounter--;
    }
}
