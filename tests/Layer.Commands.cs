using Galmeria.CadInterop;
using Galmeria.CadInterop.Commands;
using Galmeria.CadInterop.Context;
using Galmeria.CadInterop.Services;
using StandInCad;

internal sealed unsafe partial class Layer
{
    public QueueDispatcher Dispatcher;
    public CadCommandManagerInternal CommandManager;
    public CadCommandLineManager CommandLineManager;
    public DispatcherCadContextExecutor ContextExecutor;
    public OnIdleCadContextExecutor OnIdleContextExecutor;

    partial void CreateCommandServices()
    {
        Dispatcher = new QueueDispatcher();
        CommandManager = new CadCommandManagerInternal(Cad.CommandManager, DocManager, new CadCommandExecutor());
        CommandLineManager = new CadCommandLineManager(new CadCommandLineManagerInternal(Cad.DocManager, Dispatcher));
        ContextExecutor = new DispatcherCadContextExecutor(Dispatcher);
        OnIdleContextExecutor = new OnIdleCadContextExecutor(OnIdleReactorRegistrator);
    }
}
