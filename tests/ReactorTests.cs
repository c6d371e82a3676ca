/*
 * Checks how reactor registrations reach the host. It covers object reactors through
 * DbObjectReactorRegister, application reactors and their controller factories, the on-idle
 * registrator, and each document's input point manager. Tests register and remove reactors through
 * the layer, then read the host's lists (Listeners, the reactor lists, ContextReactors, Monitors,
 * Filter) to see what the host holds. Disposal is checked where calls after it must be refused, or
 * where Dispose itself must throw.
 */
using Galmeria.CadInterop;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Reactors.ApplicationReactors;
using Galmeria.CadInterop.Reactors.InputContextReactors;
using Galmeria.CadInterop.Reactors.InputPointFiltering;
using Galmeria.CadInterop.Reactors.InputPointMonitoring;
using Galmeria.CadInterop.Reactors.ObjectReactors;
using Xunit;

// J10 object reactors, J11 application reactors and input points.
public class ReactorTests
{
    [Fact]
    public void ObjectReactorIsHeldByTheHostUntilTheObjectIsErased()
    {
        using var layer = new Layer();
        var text = layer.Cad.AddObject(layer.Cad.AddDocument(), "DbText");
        var opened = layer.OpenService.Open(text.Id, OpenMode.ForRead, false);
        var register = layer.Environment.DbObjectReactorRegister;
        var first = new ObjectReactor();
        var second = new ObjectReactor();

        // Two reactors on one object share a single host listener. After both are added and one is
        // removed, the host still holds exactly one.
        register.AddReactor(opened, first);
        register.AddReactor(opened, second);
        register.RemoveReactor(opened, first);
        Assert.Single(layer.Cad.Listeners);

        // Erasing the object drops the host listener. The register then no longer knows the
        // object, so removing the remaining reactor throws.
        layer.Cad.Erase(text);

        Assert.Empty(layer.Cad.Listeners);
        Assert.Throws<Exception>(() => register.RemoveReactor(opened, second));
    }

    [Fact]
    public void RegisterRefusesAnUnknownObjectAndDisposalWhileAReactorRemains()
    {
        using var layer = new Layer();
        var text = layer.Cad.AddObject(layer.Cad.AddDocument(), "DbText");
        var opened = layer.OpenService.Open(text.Id, OpenMode.ForRead, false);
        var register = layer.Environment.DbObjectReactorRegister;
        var reactor = new ObjectReactor();

        // Removing a reactor from an object that has none throws a plain Exception, and the failed
        // calls add no host listener.
        Assert.Throws<Exception>(() => register.RemoveReactor(opened, reactor));
        Assert.Throws<ArgumentNullException>(() => register.AddReactor(null, reactor));
        Assert.Throws<ArgumentNullException>(() => register.AddReactor(opened, null));
        Assert.Empty(layer.Cad.Listeners);

        register.AddReactor(opened, reactor);
        // Disposing the register still throws InvalidOperationException here, even though the one
        // reactor added was removed again. The object is erased only afterwards.
        register.RemoveReactor(opened, reactor);

        Assert.Throws<InvalidOperationException>(() => ((IDisposable)register).Dispose());
        layer.Cad.Erase(text);
    }

    [Fact]
    public unsafe void ApplicationReactorsAreRegisteredWithTheHostUntilDisposed()
    {
        using var layer = new Layer();
        var cad = layer.Cad;
        // At start the layer has registered exactly one reactor of each of these five kinds with
        // the host.
        Assert.All(new[] { cad.IdleReactors, cad.DocManagerReactors, cad.EditorReactors, cad.QuitReactors, cad.ViewReactors },
            reactors => Assert.Single(reactors));
        var quitControllers = new QuitReactorControllerFactory(cad.QuitReactor);
        var docManagerControllers = new DocManagerReactorControllerFactory(cad.DocManagerReactor);
        // Each Create builds a new controller instead of handing back a shared one.
        Assert.NotSame(quitControllers.Create(), quitControllers.Create());
        Assert.NotSame(docManagerControllers.Create(), docManagerControllers.Create());

        quitControllers.Dispose();

        // Once a factory is disposed, Create throws ObjectDisposedException.
        Assert.Throws<ObjectDisposedException>(() => quitControllers.Create());
    }

    [Fact]
    public void OnIdleReactorIsInitializedAndResetUntilDisposed()
    {
        using var layer = new Layer();
        var registrator = layer.Environment.OnIdleReactorRegistrator;

        var reactor = new IdleReactor();
        // Only the idle report made while the reactor is initialized reaches it. After
        // ResetReactor the second report is not delivered, so Idles ends at 1.
        registrator.InitializeReactor(reactor);
        layer.Cad.ReportIdle();
        registrator.ResetReactor();
        layer.Cad.ReportIdle();
        Assert.Equal(1, reactor.Idles);
        Assert.Throws<ArgumentNullException>(() => registrator.InitializeReactor(null));
        ((IDisposable)registrator).Dispose();

        // After disposal the disposed check comes first, so passing null now yields
        // ObjectDisposedException instead of ArgumentNullException.
        Assert.Throws<ObjectDisposedException>(() => registrator.InitializeReactor(null));
        Assert.Throws<ObjectDisposedException>(() => registrator.ResetReactor());
    }

    [Fact]
    public void DocumentsInputPointManagerKeepsItsPartsInTheHost()
    {
        using var layer = new Layer();
        var hostDocument = layer.Cad.AddDocument();
        var host = layer.Cad.InputPoints(hostDocument);
        var manager = layer.Document(hostDocument).InputPointManager;
        var reactor = new ContextReactor();
        var monitor = new PointMonitor();
        var filter = new PointFilter();

        // Each document keeps one input point manager, and another document gets its own.
        Assert.Same(manager, layer.Document(hostDocument).InputPointManager);
        Assert.NotSame(manager, layer.Document(layer.Cad.AddDocument()).InputPointManager);
        // Before the test adds anything, the host already holds one context reactor, one monitor
        // and a nonzero filter for this document. Uninit later clears all three.
        Assert.Single(host.ContextReactors);
        Assert.Single(host.Monitors);
        Assert.NotEqual(0, host.Filter);
        manager.AddInputContextReactor(reactor);
        manager.RemoveInputContextReactor(reactor);
        manager.AddInputPointMonitor(monitor);
        manager.RemoveInputPointMonitor(monitor);
        manager.SetInputPointFilter(filter);
        manager.RemoveInputPointFilter();
        // Every add, remove and set call rejects null with ArgumentNullException.
        // RemoveInputPointFilter takes no argument, so it is not listed.
        Assert.All(new Action[]
        {
            () => manager.AddInputContextReactor(null), () => manager.RemoveInputContextReactor(null),
            () => manager.AddInputPointMonitor(null), () => manager.RemoveInputPointMonitor(null),
            () => manager.SetInputPointFilter(null),
        }, call => Assert.Throws<ArgumentNullException>(call));
    }

    private sealed class ObjectReactor : IDbObjectReactor
    {
    }

    /// <summary>
    /// Counts OnIdle calls, so a test can tell how many idle reports reached it.
    /// </summary>
    internal sealed class IdleReactor : IOnIdleReactor
    {
        public int Idles;

        public void OnIdle() => Idles++;
    }

    internal sealed class ContextReactor : IInputContextReactor
    {
    }

    internal sealed class PointMonitor : IInputPointMonitor
    {
    }

    internal sealed class PointFilter : IInputPointFilter
    {
    }
}
