/// <summary>
/// Signature for a parameterless call that returns a pointer to a native document iterator.
/// </summary>
internal unsafe delegate Native.IDocumentIterator* NewDocumentIteratorDelegate();
