/// <summary>
/// Yields the managed selection set manager for a pointer to a native CAD document.
/// </summary>
internal interface ISelectionSetManagerFactory
{
    unsafe Galmeria.CadInterop.Objects.Primitives.ISelectionSetManager Get(Native.ICadDocument* document);
}
