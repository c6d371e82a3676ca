// The host's part, and no more: builds the stand-in CAD host, sets the logger and the dispatcher,
// starts the layer, loads an add-in and runs its Init, then has the stand-in run each command name
// read from standard input as a CAD user typing it; at end of input, Uninit and the layer's end.
// Arguments: [add-in assembly path] [add-in type name]; with none, the add-in below.
using Galmeria.CadInterop;
using Galmeria.CadInterop.Commands;
using Galmeria.Common.Logging;
using StandInCad;

unsafe
{
    using var cad = new Cad();
    cad.AddDocument();
    cad.AddDocument();
    MainApplicationEntryPoint.logger = new ConsoleLogger();
    var dispatcher = new QueueDispatcher();
    MainApplicationEntryPoint.dispatcher = dispatcher;
    Module1.InitInterop(cad.Environment);
    cad.Log(CLI.ILogger.LogLevel.Information, "Stand-in CAD host started");

    var path = args.Length > 0 ? args[0] : typeof(HelloAddIn).Assembly.Location;
    var type = args.Length > 1 ? args[1] : typeof(HelloAddIn).FullName;
    fixed (sbyte* pathText = Ansi(path), typeText = Ansi(type), init = Ansi("Init"))
    {
        Module1.LoadMainApplication(pathText, typeText, System.Globalization.CultureInfo.CurrentCulture.TextInfo.ANSICodePage);
        Module1.CallMainApplicationInit(init);
    }

    string line;
    while ((line = Console.ReadLine()) != null)
    {
        var command = line.Trim().ToUpperInvariant();
        if (command.Length == 0)
            continue;
        if (!cad.Commands.ContainsKey(command))
            Console.WriteLine($"Unknown command: {command}");
        else
            cad.RunCommand(command);
        dispatcher.RunAll();
        cad.ReportIdle();
    }

    fixed (sbyte* uninit = Ansi("Uninit"))
        Module1.CallMainApplicationUninit(uninit);
    Module1.UninitInterop();
}

static sbyte[] Ansi(string text) => (sbyte[])(Array)System.Text.Encoding.UTF8.GetBytes(text + "\0");

internal sealed class ConsoleLogger : ILogger
{
    public void Write(LogEventLevel level, string message) => Console.WriteLine($"[{level}] {message}");
}

/// <summary>
/// The example's add-in: one command, HELLO, that prints the open documents' count and the
/// current document.
/// </summary>
public sealed class HelloAddIn
{
    public void Init(InitParameters parameters)
    {
        var documents = parameters.Environment.DocManager;
        parameters.Environment.CadCommandManager.AddCadCommand(new ModalCadCommand("HELLO", cookie =>
            Console.WriteLine($"{documents.GetDocuments().Count} documents open; current document: database {cookie.Document.Database.Id.Value}")));
    }

    public void Uninit(UninitParameters parameters) => Console.WriteLine("Add-in unloaded");
}
