/// <summary>
/// Returns a raw native iterator pointer, not a managed wrapper around it.
/// </summary>
internal unsafe delegate Galmeria.CadInterop.Native.IDocumentIterator* NewDocumentIteratorDelegate();
