using Galmeria.CadInterop;
using Galmeria.CadInterop.InputPointManagers.Internal;
using Galmeria.CadInterop.Reactors.ApplicationReactors;
using Galmeria.CadInterop.Reactors.ViewReactor;

/// <summary>
/// The object reactor register, the application reactors and the input point managers, joined
/// over the stand-in host as the holder joins them.
/// </summary>
internal sealed unsafe partial class Layer
{
    public InputPointManagerFactory InputPointManagerFactory;
    public InputPointManagerCachingFactory InputPointManagers;
    public DbObjectReactorRegisterInternal DbObjectReactorRegister;
    public OnIdleReactorRegistratorInternal OnIdleReactorRegistrator;
    public DocManagerReactorControllerFactory DocManagerReactorControllerFactory;
    public DocManagerReactorRegistratorInternal DocManagerReactorRegistrator;
    public EditorReactorRegistratorInternal EditorReactorRegistrator;
    public QuitReactorControllerFactory QuitReactorControllerFactory;
    public QuitReactorRegistratorInternal QuitReactorRegistrator;
    public ViewReactorManagerInternal ViewReactorManager;

    /// <summary>
    /// The documents reach their input point managers through these; the holder makes them before
    /// the documents' factory.
    /// </summary>
    private InputPointManagerCachingFactory CreateInputPointManagers()
    {
        InputPointManagerFactory = new InputPointManagerFactory(Environment, Logger);
        return InputPointManagers = new InputPointManagerCachingFactory(InputPointManagerFactory);
    }

    partial void CreateReactorServices()
    {
        InputPointManagerFactory.SetCadDocumentCachingFactory(DocumentCachingFactory);
        DbObjectReactorRegister = new DbObjectReactorRegisterInternal(Cad.ListenerRegister,
            new CliDbObjectReactorFactory(Environment, new ManagedDbObjectReactorFactory(Environment, Logger), ObjectMapping));
        OnIdleReactorRegistrator = new OnIdleReactorRegistratorInternal(Cad.OnIdleReactor, new OnIdleReactorInternal());
        DocManagerReactorControllerFactory = new DocManagerReactorControllerFactory(Cad.DocManagerReactor);
        DocManagerReactorRegistrator = new DocManagerReactorRegistratorInternal(Cad.DocManagerReactor, new DocManagerReactorInternal());
        EditorReactorRegistrator = new EditorReactorRegistratorInternal(Cad.EditorReactor, new EditorReactorInternal());
        QuitReactorControllerFactory = new QuitReactorControllerFactory(Cad.QuitReactor);
        QuitReactorRegistrator = new QuitReactorRegistratorInternal(Cad.QuitReactor, new QuitReactorInternal());
        ViewReactorManager = new ViewReactorManagerInternal(Cad.ViewReactorManager, new ViewReactorInternal());
    }
}
