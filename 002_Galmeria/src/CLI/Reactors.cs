namespace CLI
{
    // The layer's reactors as the host sees them: interfaces the host keeps and does not call
    // through here.
    internal struct IDatabaseReactor { }
    internal struct IDocManagerReactor { }
    internal struct IEditorReactor { }
}
