/*
 * Tests register commands through the environment's command manager and run them by name on the
 * host side (layer.Cad), send strings through the command-line manager, and queue work through
 * CAD-context executors. Command-line sends and queued work reach the host only when the layer's
 * Dispatcher is run with RunAll. Queued context work also needs the executor's queue pumping to be
 * started. An on-idle executor instead runs its work when the host reports idle.
 */
using Galmeria.CadInterop;
using Galmeria.CadInterop.Commands;
using Galmeria.CadInterop.Context;
using Xunit;

// J4 commands, J5 the command line, J15 work in the CAD context.
public class CommandTests
{
    [Fact]
    public void HostRunsRegisteredCommandsByName()
    {
        using var layer = new Layer();
        var commands = layer.Environment.CadCommandManager;
        var document = layer.Cad.AddDocument();
        var ran = new List<object>();
        // The modal delegate receives a cookie and records the cookie's document. The session
        // delegate takes no argument and records a marker string.
        var modal = new ModalCadCommand("DRAW", cookie => ran.Add(cookie.Document));
        var session = new SessionCadCommand("SETUP", () => ran.Add("session"));

        commands.AddCadCommand(modal);
        commands.AddCadCommand(session);
        layer.Cad.RunCommand("DRAW");
        layer.Cad.RunCommand("SETUP");

        // The list follows the order of the RunCommand calls. The first entry is the layer's
        // wrapper for the current host document, so the cookie carries the wrapper and not the
        // host document.
        Assert.Equal(new object[] { layer.Document(document), "session" }, ran);
        // Neither command names a type, so these are the defaults: Modal for the modal command and
        // Session for the session command.
        Assert.Equal(Native.CommandType.Modal, layer.Cad.Commands["DRAW"].Type);
        Assert.Equal(Native.CommandType.Session, layer.Cad.Commands["SETUP"].Type);
    }

    [Fact]
    public void ModalCommandNeedsACurrentDocumentAndKeepsOneCallback()
    {
        using var layer = new Layer();
        var commands = layer.Environment.CadCommandManager;
        layer.Cad.AddDocument();
        var runs = 0;
        // The explicit Transparent type is what the host sees, as the check after the
        // re-registration shows.
        var modal = new ModalCadCommand("DRAW", _ => runs++, CadCommandType.Transparent);
        commands.AddCadCommand(modal);
        // The host's callback is kept so that the second registration of the same command can be
        // compared with it.
        var callback = layer.Cad.Commands["DRAW"].Callback;

        commands.AddCadCommand(modal);
        layer.Cad.Current = null;

        // Registering the same command a second time leaves the callback the host holds unchanged.
        Assert.Equal(callback, layer.Cad.Commands["DRAW"].Callback);
        Assert.Equal(Native.CommandType.Transparent, layer.Cad.Commands["DRAW"].Type);
        // With no current document, running the modal command throws, and its delegate never runs,
        // so runs stays 0.
        Assert.Throws<InvalidOperationException>(() => layer.Cad.RunCommand("DRAW"));
        Assert.Equal(0, runs);
        // The null is cast so that the call binds to the ModalCadCommand overload.
        Assert.Throws<ArgumentNullException>(() => commands.AddCadCommand((ModalCadCommand)null));
    }

    [Fact]
    public async Task CommandLineExecutesThroughTheDispatcher()
    {
        using var layer = new Layer();
        var commandLine = layer.Environment.CadCommandLineManager;
        layer.Cad.AddDocument();

        var sent = commandLine.SendStringToExecuteAsync("LINE ", true, false, true);
        // Sending only queues the string; nothing reaches the host before the dispatcher runs.
        Assert.Empty(layer.Cad.ExecutedStrings);
        layer.Dispatcher.RunAll();

        Assert.True(await sent);
        Assert.Equal(new[] { "LINE " }, layer.Cad.ExecutedStrings);
        layer.Cad.Current = null;
        var refused = commandLine.SendStringToExecuteAsync("CIRCLE ", true, false, true);
        layer.Dispatcher.RunAll();
        // With no current document, the send completes with false rather than faulting.
        Assert.False(await refused);
        await Assert.ThrowsAsync<ArgumentNullException>(() => commandLine.SendStringToExecuteAsync(null, true, false, true));
    }

    [Fact]
    public void QueuedWorkRunsOnlyWhilePumping()
    {
        using var layer = new Layer();
        var executor = layer.Environment.CadContextExecutor;
        var document = layer.Document(layer.Cad.AddDocument());
        var states = new List<ApplicationState>();
        executor.ExecuteInApplicationContext(states.Add, document);
        executor.ExecuteInApplicationContext(states.Add, null);
        layer.Dispatcher.RunAll();
        // Pumping has not started, so even a dispatcher pass runs neither queued item.
        Assert.Empty(states);

        executor.RunQueuePumping();
        layer.Dispatcher.RunAll();
        // Once pumping runs, a single dispatcher pass runs both items in queue order. The item
        // queued with a null document gets a null DocumentCookie.
        Assert.Same(document, states[0].DocumentCookie.Document);
        Assert.Null(states[1].DocumentCookie);

        executor.ExecuteInApplicationContext(states.Add, document);
        executor.StopQueuePumping();
        layer.Dispatcher.RunAll();
        // Pumping stops before the dispatcher runs, so the third item never runs and the count
        // stays at 2.
        Assert.Equal(2, states.Count);
    }

    [Fact]
    public void OnIdleExecutorRunsQueuedWorkWhenTheHostIsIdle()
    {
        using var layer = new Layer();
        // This executor is built over the idle registrator rather than the dispatcher, so its
        // queued work runs on the host's idle report.
        var executor = new OnIdleCadContextExecutor(layer.Environment.OnIdleReactorRegistrator);
        var document = layer.Document(layer.Cad.AddDocument());
        var states = new List<ApplicationState>();
        executor.RunQueuePumping();
        executor.ExecuteInApplicationContext(states.Add, document);
        // Starting pumping and queuing the work runs nothing yet.
        Assert.Empty(states);

        layer.Cad.ReportIdle();

        Assert.Same(document, Assert.Single(states).DocumentCookie.Document);
    }

    [Fact]
    public void AddInsIdleReactorLeavesQueuedWorkRunning()
    {
        using var layer = new Layer();
        var executor = layer.Environment.CadContextExecutor;
        var registrator = layer.Environment.OnIdleReactorRegistrator;
        var document = layer.Document(layer.Cad.AddDocument());
        var reactor = new ReactorTests.IdleReactor();
        var states = new List<ApplicationState>();
        executor.RunQueuePumping();
        // The add-in's reactor sees one idle report and is then reset. The executor's queued work
        // must survive that reset.
        registrator.InitializeReactor(reactor);
        layer.Cad.ReportIdle();
        registrator.ResetReactor();
        executor.ExecuteInApplicationContext(states.Add, document);

        layer.Dispatcher.RunAll();
        layer.Cad.ReportIdle();

        Assert.Same(document, Assert.Single(states).DocumentCookie.Document);
        // The later idle report does not reach the reset reactor, so its count stays at the 1 it
        // reached before ResetReactor.
        Assert.Equal(1, reactor.Idles);
    }
}
