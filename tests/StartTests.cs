using Galmeria.CadInterop;
using Galmeria.CadInterop.Commands;
using Galmeria.Common.Logging;
using StandInCad;
using Xunit;

// J1 the start and the add-in's life cycle, as the host runs them.
public class StartTests
{
    [Fact]
    public unsafe void HostStartsTheLayerAndRunsTheAddIn()
    {
        using var cad = new Cad();
        cad.AddDocument();
        var logger = new TestLogger();
        MainApplicationEntryPoint.logger = logger;
        MainApplicationEntryPoint.dispatcher = new QueueDispatcher();

        Module1.InitInterop(cad.Environment);
        cad.Log(CLI.ILogger.LogLevel.Warning, "host started");
        fixed (sbyte* path = Ansi(typeof(AddIn).Assembly.Location), type = Ansi(typeof(AddIn).FullName), init = Ansi("Init"), uninit = Ansi("Uninit"))
        {
            Module1.LoadMainApplication(path, type, 1251);
            Module1.CallMainApplicationInit(init);
            cad.RunCommand("ADDIN");
            Module1.CallMainApplicationUninit(uninit);
        }
        Module1.UninitInterop();

        Assert.Contains((LogEventLevel.Warning, "host started"), logger.Lines);
        var addIn = (AddIn)MainApplicationEntryPoint.instance;
        Assert.Equal(new[] { "Init 1 document, code page 1251", "ADDIN", "Uninit" }, addIn.Calls);
        Assert.Equal(cad.MainWindow, addIn.MainWindow);
        Assert.Null(MainApplicationEntryPoint.environmentProviderHolder);
        Assert.Throws<InvalidOperationException>(() => Module1.UninitInterop());
        Assert.Throws<ObjectDisposedException>(() => addIn.Environment.DocManager);
    }

    [Fact]
    public unsafe void UnknownLogLevelAndNullProviderAreRefused()
    {
        Assert.Throws<IndexOutOfRangeException>(() => Module1.ToLogEventLevel(null, (CLI.ILogger.LogLevel)42));
        Assert.Throws<ArgumentNullException>(() => UnknownExceptionInfoProvider.SetNativeProvider(null));
    }

    private static sbyte[] Ansi(string text) => (sbyte[])(Array)System.Text.Encoding.UTF8.GetBytes(text + "\0");

    public sealed class AddIn
    {
        public readonly List<string> Calls = new();
        public CadEnvironment Environment;
        public nint MainWindow;

        public void Init(InitParameters parameters)
        {
            Environment = parameters.Environment;
            MainWindow = parameters.CadMainWindowHandle;
            Calls.Add($"Init {parameters.Environment.DocManager.GetDocuments().Count} document, code page {parameters.LocaleCodePage}");
            parameters.Environment.CadCommandManager.AddCadCommand(new ModalCadCommand("ADDIN", cookie => Calls.Add("ADDIN")));
        }

        public void Uninit(UninitParameters parameters) => Calls.Add("Uninit");
    }
}
