using Galmeria.CadInterop;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Services;
using Galmeria.Common.Logging;
using StandInCad;
using Xunit;

// MainApplicationEntryPoint is static: tests that start the layer run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the layer over the stand-in host as the host does, and gives the tests the services an
/// add-in gets.
/// </summary>
internal sealed unsafe class Layer : IDisposable
{
    public readonly Cad Cad = new();
    public readonly TestLogger Logger = new();
    public readonly QueueDispatcher Dispatcher = new();
    public readonly CadEnvironment Environment;

    public Layer()
    {
        MainApplicationEntryPoint.logger = Logger;
        MainApplicationEntryPoint.dispatcher = Dispatcher;
        Module1.InitInterop(Cad.Environment);
        Environment = MainApplicationEntryPoint.environmentProviderHolder.GetCadEnvironmentProvider().CadEnvironment;
    }

    public DocManagerInternal DocManager => (DocManagerInternal)Environment.DocManager;
    public IOpenCadObjectService OpenService => Environment.OpenCadObjectService;

    /// <summary>
    /// The layer's document for one of the stand-in's open documents.
    /// </summary>
    public CadDocument Document(Document document) =>
        (CadDocument)DocManager.GetDocuments().Single(d => ((CadDocument)d).NativeInstance() == document.Native);

    /// <summary>
    /// The host's end of the layer, unless the test has already called it.
    /// </summary>
    public void Dispose()
    {
        if (MainApplicationEntryPoint.environmentProviderHolder != null)
            Module1.UninitInterop();
        Cad.Dispose();
    }
}

internal sealed class TestLogger : ILogger
{
    public readonly List<(LogEventLevel Level, string Message)> Lines = new();

    public void Write(LogEventLevel level, string message) => Lines.Add((level, message));
}

/// <summary>
/// For a class that a test builds by hand and that never asks for a database.
/// </summary>
internal sealed unsafe class NoDatabases : ICadDatabaseCachingFactory
{
    public ICadDatabase Get(Native.ICadDatabase* database) => throw new NotSupportedException();
}
