/*
 * Runs the layer's start and stop the way the host drives Module1. The add-in assembly is loaded
 * by path and type name, its init and uninit methods are called by name, and a command it
 * registers is run in between. The tests check log forwarding, what the add-in receives, that
 * UninitInterop empties the host registrations the layer made and disposes its services, and that
 * bad input to logging and exception-info setup is refused.
 */
using Galmeria.CadInterop;
using Galmeria.CadInterop.Commands;
using Galmeria.CadInterop.Reactors.DatabaseReactors;
using Galmeria.Common.Logging;
using Xunit;

// J1 the start and the add-in's life cycle, as the host runs them.
public class StartTests
{
    [Fact]
    public unsafe void HostStartsTheLayerAndRunsTheAddIn()
    {
        using var layer = new Layer();
        var cad = layer.Cad;
        cad.AddDocument();

        cad.Log(CLI.ILogger.LogLevel.Warning, "host started");
        // Module1 takes strings as null-terminated sbyte pointers, so each one is converted by
        // Ansi and pinned with fixed for the duration of the calls.
        fixed (sbyte* path = Ansi(typeof(AddIn).Assembly.Location), type = Ansi(typeof(AddIn).FullName), init = Ansi("Init"), uninit = Ansi("Uninit"))
        {
            // The add-in later reports the code page passed here as LocaleCodePage.
            Module1.LoadMainApplication(path, type, 1251);
            Module1.CallMainApplicationInit(init);
            cad.RunCommand("ADDIN");
            Module1.CallMainApplicationUninit(uninit);
        }
        // UninitInterop runs inside the test, so Layer.Dispose finds environmentProviderHolder
        // null and skips a second call.
        Module1.UninitInterop();

        Assert.Contains((LogEventLevel.Warning, "host started"), layer.Logger.Lines);
        var addIn = (AddIn)MainApplicationEntryPoint.instance;
        Assert.Equal(new[] { "Init 1 document, code page 1251", "ADDIN", "Uninit" }, addIn.Calls);
        Assert.Equal(cad.MainWindow, addIn.MainWindow);
        Assert.Null(MainApplicationEntryPoint.environmentProviderHolder);
        // A second UninitInterop throws InvalidOperationException instead of running again.
        Assert.Throws<InvalidOperationException>(() => Module1.UninitInterop());
        Assert.Throws<ObjectDisposedException>(() => addIn.Environment.DocManager);
    }

    [Fact]
    public void UninitInteropReleasesWhatTheHostHolds()
    {
        using var layer = new Layer();
        var environment = layer.Environment;
        var hostDocument = layer.Cad.AddDocument();
        var document = layer.Document(hostDocument);
        var database = document.Database;
        var inputPoints = document.InputPointManager;
        inputPoints.AddInputContextReactor(new ReactorTests.ContextReactor());
        inputPoints.AddInputPointMonitor(new ReactorTests.PointMonitor());
        var palettes = environment.CadPaletteSetFactory;
        palettes.Create().AddPalette();
        environment.EditorUIContextMenuManager.AddMenu(new Galmeria.CadInterop.EditorContextMenu.MenuDescriptor());
        environment.CustomOsnapManager.AddCustomOsnapMode(new UserInterfaceTests.Mode());

        // Everything above is registered with the host first, so the assertions below show
        // UninitInterop removing all of it.
        Module1.UninitInterop();

        var cad = layer.Cad;
        var host = cad.InputPoints(hostDocument);
        Assert.All(new[] { cad.IdleReactors, cad.DocManagerReactors, cad.EditorReactors, cad.QuitReactors, cad.ViewReactors,
            cad.OsnapModes, hostDocument.Database.Reactors, host.ContextReactors, host.Monitors }, Assert.Empty);
        Assert.Empty(cad.PaletteSets);
        Assert.Empty(cad.AttachedMenus);
        // The document's input point filter handle goes back to zero.
        Assert.Equal(0, host.Filter);
        Assert.Throws<ObjectDisposedException>(() => palettes.Create());
        Assert.Throws<ObjectDisposedException>(() => database.AddDatabaseReactor(new DatabaseReactor()));
        Assert.Throws<ObjectDisposedException>(() => inputPoints.AddInputPointMonitor(new ReactorTests.PointMonitor()));
    }

    [Fact]
    public unsafe void UnknownLogLevelAndNullProviderAreRefused()
    {
        // A LogLevel value outside the defined ones, here 42, is refused with
        // IndexOutOfRangeException.
        Assert.Throws<IndexOutOfRangeException>(() => Module1.ToLogEventLevel(null, (CLI.ILogger.LogLevel)42));
        Assert.Throws<ArgumentNullException>(() => UnknownExceptionInfoProvider.SetNativeProvider(null));
    }

    /// <summary>
    /// Encodes the text as UTF-8 with a trailing zero byte. The byte[] is cast to sbyte[] through
    /// Array, which the runtime allows because both element types are one byte wide.
    /// </summary>
    private static sbyte[] Ansi(string text) => (sbyte[])(Array)System.Text.Encoding.UTF8.GetBytes(text + "\0");

    private sealed class DatabaseReactor : IDatabaseReactor
    {
    }

    public sealed class AddIn
    {
        /// <summary>
        /// Records each lifecycle and command call in order, so the test can compare the sequence.
        /// </summary>
        public readonly List<string> Calls = new();
        public CadEnvironment Environment;
        public nint MainWindow;

        /// <summary>
        /// Keeps the environment and window handle, records the document count and code page, and
        /// registers ADDIN as a modal command whose callback appends "ADDIN".
        /// </summary>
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
