/// <summary>
/// Turns a pointer to a native CAD database object into a managed object. TryMap reports success as
/// a bool and writes the result through ref.
/// </summary>
internal interface IObjectMapping
{
    unsafe T Map<T>(Native.ICadDbObject* @object) where T : Galmeria.CadInterop.Objects.ICadDbObject;

    unsafe bool TryMap<T>(Native.ICadDbObject* @object, ref T mappedObject) where T : Galmeria.CadInterop.Objects.ICadDbObject;

    unsafe bool TryMap(Native.ICadDbObject* @object, ref Galmeria.CadInterop.Objects.ICadDbObject mappedObject);
}
