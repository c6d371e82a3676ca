/*
 * Covers the host UI services the environment hands out: palette sets and palettes, editor context
 * menus, custom object snap modes, and several other services along with the main window handle.
 * Each test works through the layer's API, then checks the host's collections (PaletteSets,
 * AttachedMenus, OsnapModes) to see what was created or removed. Repeat calls, refusals from the
 * host and calls after disposal are checked as well.
 */
using Galmeria.CadInterop;
using Galmeria.CadInterop.CadPalettes;
using Galmeria.CadInterop.CadPalettes.Internal;
using Galmeria.CadInterop.CustomOsnapMode;
using Galmeria.CadInterop.EditorContextMenu;
using Xunit;
using KeyNotFoundException = System.Collections.Generic.KeyNotFoundException;

// J12 palettes, J13 editor context menus, J14 custom object snaps, J16 the other host services.
public class UserInterfaceTests
{
    [Fact]
    public void PaletteSetFactoryCreatesAndDestroysSets()
    {
        using var layer = new Layer();
        var first = layer.Environment.CadPaletteSetFactory.Create();
        layer.Environment.CadPaletteSetFactory.Create();
        Assert.Equal(2, layer.Cad.PaletteSets.Count);

        // Disposing a set twice is allowed and removes only one host set, leaving the second set
        // in place.
        first.Dispose();
        first.Dispose();
        Assert.Single(layer.Cad.PaletteSets);
    }

    [Fact]
    public unsafe void PaletteSetRunsItsDestroyActionOnce()
    {
        using var layer = new Layer();
        layer.Environment.CadPaletteSetFactory.Create();
        var hostSet = layer.Cad.PaletteSets.Single().Native;
        var destroyed = 0;
        // The set is built by hand over the host's existing set, so the destroy callback can be
        // counted. Its id is the host set's pointer value.
        var set = new CadPaletteSetInternal(hostSet, () => destroyed++, new PaletteSetId((nint)hostSet));

        // The second Destroy does nothing, so the callback runs once.
        set.Destroy();
        set.Destroy();

        Assert.Equal(1, destroyed);
    }

    [Fact]
    public unsafe void PaletteFollowsTheHostsPalette()
    {
        using var layer = new Layer();
        var set = layer.Environment.CadPaletteSetFactory.Create();
        var palette = (CadPaletteInternal)set.AddPalette();
        var other = set.AddPalette();
        var hostPalette = layer.Cad.PaletteSets.Single().Palettes[0];
        var sizes = new List<CadPaletteDimensions>();
        palette.SizeChanged += (sender, e) => sizes.Add(e.Dimensions);

        // The host resizes the palette with 300 then 200, and the event reports
        // CadPaletteDimensions(200, 300), with the two numbers in the other order.
        layer.Cad.Resize(hostPalette, 300, 200);
        Assert.Equal(new[] { new CadPaletteDimensions(200, 300) }, sizes);
        Assert.True(palette.IsAlive);
        Assert.True(palette.GetObject() == hostPalette.Native);

        // Closing the host palette marks the wrapper dead. GetObject then throws with this message
        // instead of returning the closed pointer.
        layer.Cad.Close(hostPalette);
        Assert.False(palette.IsAlive);
        Assert.Equal("Palette was closed by CAD system", Assert.Throws<InvalidOperationException>(() => palette.GetObject()).Message);

        Assert.True(other.IsAlive);
        // Disposing the set ends palettes still alive in it.
        set.Dispose();
        Assert.False(other.IsAlive);
    }

    [Fact]
    public void MenuManagerAttachesAndDetachesMenus()
    {
        using var layer = new Layer();
        var menus = layer.Environment.EditorUIContextMenuManager;
        var kept = new MenuDescriptor();
        var refused = new MenuDescriptor();
        var left = new MenuDescriptor();
        foreach (var descriptor in new[] { kept, refused, left })
            menus.AddMenu(descriptor);
        Assert.Equal(3, layer.Cad.AttachedMenus.Count);

        menus.RemoveMenu(kept);
        Assert.Equal(2, layer.Cad.AttachedMenus.Count);
        // A removed menu is forgotten, so removing it again throws
        // System.Collections.Generic.KeyNotFoundException.
        Assert.Throws<KeyNotFoundException>(() => menus.RemoveMenu(kept));

        // When the host refuses to detach, RemoveMenu throws a plain Exception but still drops the
        // menu from its own records. A retry therefore gives KeyNotFoundException while the host
        // keeps the menu attached.
        layer.Cad.RefuseDetach = true;
        Assert.Equal("Unable to detach context menu", Assert.Throws<Exception>(() => menus.RemoveMenu(refused)).Message);
        Assert.Throws<KeyNotFoundException>(() => menus.RemoveMenu(refused));
        Assert.Equal(2, layer.Cad.AttachedMenus.Count);

        // Disposing the manager detaches the menu it still tracks. The refused menu is no longer
        // tracked, so it stays attached and one menu remains.
        layer.Cad.RefuseDetach = false;
        ((IDisposable)menus).Dispose();
        Assert.Single(layer.Cad.AttachedMenus);
    }

    [Fact]
    public void ContextMenuFactoryGivesANewMenuEachCall()
    {
        using var layer = new Layer();
        var factory = layer.Environment.ContextMenuFactory;

        // Each Create returns a new menu object, and after disposal Create throws
        // ObjectDisposedException.
        Assert.NotSame(factory.Create(), factory.Create());

        ((IDisposable)factory).Dispose();
        Assert.Throws<ObjectDisposedException>(() => factory.Create());
    }

    [Fact]
    public void OsnapManagerRegistersAndRemovesModes()
    {
        using var layer = new Layer();
        var osnaps = layer.Environment.CustomOsnapManager;
        var removed = new Mode();
        osnaps.AddCustomOsnapMode(removed);
        osnaps.AddCustomOsnapMode(new Mode());
        Assert.Equal(2, layer.Cad.OsnapModes.Count);

        osnaps.RemoveCustomOsnapMode(removed);
        Assert.Single(layer.Cad.OsnapModes);
        // Removing a mode that is no longer registered throws KeyNotFoundException.
        Assert.Throws<KeyNotFoundException>(() => osnaps.RemoveCustomOsnapMode(removed));
    }

    [Fact]
    public void WindowManagerGivesTheHostsMainWindow()
    {
        using var layer = new Layer();
        var environment = layer.Environment;

        // These services only have to be present. The window manager must return the host's main
        // window handle.
        Assert.All(new object[]
        {
            environment.InputManager, environment.JigFactory, environment.MTextCreator, environment.EntityToMeshConverter,
            environment.EnvironmentVariablesManager, environment.ProtectionManager, environment.Mc3DPartsManipulator,
            environment.McFlattenService,
        }, Assert.NotNull);
        Assert.Equal(layer.Cad.MainWindow, environment.CadWindowManager.GetCadWindowHandler());
    }

    internal sealed class Mode : ICustomOsnapMode
    {
    }
}
