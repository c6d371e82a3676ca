internal sealed partial class ViewReactorManagerInternal : Galmeria.Scaffolding.Disposable
{
    /// <summary>
    /// A raw pointer to the native view reactor manager, which the garbage collector does not
    /// track.
    /// </summary>
    private unsafe Native.IViewReactorManager* m_viewReactorManager;
    /// <summary>
    /// The only managed reference here; the garbage collector tracks it, unlike the two pointer
    /// fields.
    /// </summary>
    private Galmeria.CadInterop.Reactors.ViewReactor.ViewReactorInternal m_managedViewReactor;
    private unsafe Galmeria.CadInterop.CLI.IViewReactor* m_cliViewReactor;
}
