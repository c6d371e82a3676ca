using Galmeria.CadInterop;
using Galmeria.CadInterop.Commands;
using Xunit;

// J4 commands, J5 the command line, J15 work in the CAD context.
public class CommandTests
{
    [Fact]
    public void HostRunsRegisteredCommandsByName()
    {
        using var layer = new Layer();
        var document = layer.Cad.AddDocument();
        var ran = new List<object>();
        var modal = new ModalCadCommand("DRAW", cookie => ran.Add(cookie.Document));
        var session = new SessionCadCommand("SETUP", () => ran.Add("session"));

        layer.CommandManager.AddCadCommand(modal);
        layer.CommandManager.AddCadCommand(session);
        layer.Cad.RunCommand("DRAW");
        layer.Cad.RunCommand("SETUP");

        Assert.Equal(new object[] { layer.Document(document), "session" }, ran);
        Assert.Equal(Native.CommandType.Modal, layer.Cad.Commands["DRAW"].Type);
        Assert.Equal(Native.CommandType.Session, layer.Cad.Commands["SETUP"].Type);
    }

    [Fact]
    public void ModalCommandNeedsACurrentDocumentAndKeepsOneCallback()
    {
        using var layer = new Layer();
        layer.Cad.AddDocument();
        var runs = 0;
        var modal = new ModalCadCommand("DRAW", _ => runs++, CadCommandType.Transparent);
        layer.CommandManager.AddCadCommand(modal);
        var callback = layer.Cad.Commands["DRAW"].Callback;

        layer.CommandManager.AddCadCommand(modal);
        layer.Cad.Current = null;

        Assert.Equal(callback, layer.Cad.Commands["DRAW"].Callback);
        Assert.Equal(Native.CommandType.Transparent, layer.Cad.Commands["DRAW"].Type);
        Assert.Throws<InvalidOperationException>(() => layer.Cad.RunCommand("DRAW"));
        Assert.Equal(0, runs);
        Assert.Throws<ArgumentNullException>(() => layer.CommandManager.AddCadCommand((ModalCadCommand)null));
    }

    [Fact]
    public async Task CommandLineExecutesThroughTheDispatcher()
    {
        using var layer = new Layer();
        layer.Cad.AddDocument();

        var sent = layer.CommandLineManager.SendStringToExecuteAsync("LINE ", true, false, true);
        Assert.Empty(layer.Cad.ExecutedStrings);
        layer.Dispatcher.RunAll();

        Assert.True(await sent);
        Assert.Equal(new[] { "LINE " }, layer.Cad.ExecutedStrings);
        layer.Cad.Current = null;
        var refused = layer.CommandLineManager.SendStringToExecuteAsync("CIRCLE ", true, false, true);
        layer.Dispatcher.RunAll();
        Assert.False(await refused);
        await Assert.ThrowsAsync<ArgumentNullException>(() => layer.CommandLineManager.SendStringToExecuteAsync(null, true, false, true));
    }

    [Fact]
    public void QueuedWorkRunsOnlyWhilePumping()
    {
        using var layer = new Layer();
        var document = layer.Document(layer.Cad.AddDocument());
        var states = new List<ApplicationState>();
        layer.ContextExecutor.ExecuteInApplicationContext(states.Add, document);
        layer.ContextExecutor.ExecuteInApplicationContext(states.Add, null);
        layer.Dispatcher.RunAll();
        Assert.Empty(states);

        layer.ContextExecutor.RunQueuePumping();
        layer.Dispatcher.RunAll();
        Assert.Same(document, states[0].DocumentCookie.Document);
        Assert.Null(states[1].DocumentCookie);

        layer.ContextExecutor.ExecuteInApplicationContext(states.Add, document);
        layer.ContextExecutor.StopQueuePumping();
        layer.Dispatcher.RunAll();
        Assert.Equal(2, states.Count);
    }

    [Fact]
    public void OnIdleExecutorRunsQueuedWorkWhenTheHostIsIdle()
    {
        using var layer = new Layer();
        var document = layer.Document(layer.Cad.AddDocument());
        var states = new List<ApplicationState>();
        layer.OnIdleContextExecutor.RunQueuePumping();
        layer.OnIdleContextExecutor.ExecuteInApplicationContext(states.Add, document);
        Assert.Empty(states);

        layer.Cad.ReportIdle();

        Assert.Same(document, Assert.Single(states).DocumentCookie.Document);
    }
}
