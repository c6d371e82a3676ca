/// <summary>
/// Two contracts that wrap a pointer to a native input point manager in a managed one, one through
/// Get and one through Create.
/// </summary>
internal interface IInputPointManagerCachingFactory
{
    unsafe Galmeria.CadInterop.Objects.Primitives.IInputPointManager Get(Native.IInputPointManager* manager);
}

internal interface IInputPointManagerFactory
{
    unsafe Galmeria.CadInterop.Objects.Primitives.IInputPointManager Create(Native.IInputPointManager* manager);
}
