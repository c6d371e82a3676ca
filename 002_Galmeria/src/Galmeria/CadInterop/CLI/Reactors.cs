namespace Galmeria.CadInterop.CLI
{
    // The layer's reactors as the host sees them: interfaces the host keeps and does not call
    // through here.
    internal struct IDbObjectReactor { }
    internal struct IQuitReactor { }
    internal struct IViewReactor { }
}
