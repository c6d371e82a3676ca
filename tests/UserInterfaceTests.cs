using Galmeria.CadInterop;
using Galmeria.CadInterop.CadPalettes;
using Galmeria.CadInterop.CadPalettes.Internal;
using Galmeria.CadInterop.CLI.x64;
using Galmeria.CadInterop.CustomOsnapMode;
using Galmeria.CadInterop.EditorContextMenu;
using Galmeria.CadInterop.Services.Internal;
using Xunit;
using KeyNotFoundException = System.Collections.Generic.KeyNotFoundException;

// J12 palettes, J13 editor context menus, J14 custom object snaps, J16 the other host services.
public class UserInterfaceTests
{
    [Fact]
    public void PaletteSetFactoryCreatesAndDestroysSets()
    {
        using var layer = new Layer();
        var first = layer.PaletteSetFactory.Create();
        layer.PaletteSetFactory.Create();
        Assert.Equal(2, layer.Cad.PaletteSets.Count);

        first.Dispose();
        first.Dispose();
        Assert.Single(layer.Cad.PaletteSets);

        layer.PaletteSetFactory.Dispose();
        Assert.Empty(layer.Cad.PaletteSets);
        Assert.Throws<ObjectDisposedException>(() => layer.PaletteSetFactory.Create());
    }

    [Fact]
    public unsafe void PaletteSetRunsItsDestroyActionOnce()
    {
        using var layer = new Layer();
        layer.PaletteSetFactory.Create();
        var hostSet = layer.Cad.PaletteSets.Single().Native;
        var destroyed = 0;
        var set = new CadPaletteSetInternal(hostSet, () => destroyed++, new PaletteSetId((nint)hostSet));

        set.Destroy();
        set.Destroy();

        Assert.Equal(1, destroyed);
    }

    [Fact]
    public unsafe void PaletteFollowsTheHostsPalette()
    {
        using var layer = new Layer();
        var set = layer.PaletteSetFactory.Create();
        var palette = (CadPaletteInternal)set.AddPalette();
        var other = set.AddPalette();
        var hostPalette = layer.Cad.PaletteSets.Single().Palettes[0];
        var sizes = new List<CadPaletteDimensions>();
        palette.SizeChanged += (sender, e) => sizes.Add(e.Dimensions);

        layer.Cad.Resize(hostPalette, 300, 200);
        Assert.Equal(new[] { new CadPaletteDimensions(200, 300) }, sizes);
        Assert.True(palette.IsAlive);
        Assert.True(palette.GetObject() == hostPalette.Native);

        layer.Cad.Close(hostPalette);
        Assert.False(palette.IsAlive);
        Assert.Equal("Palette was closed by CAD system", Assert.Throws<InvalidOperationException>(() => palette.GetObject()).Message);

        Assert.True(other.IsAlive);
        set.Dispose();
        Assert.False(other.IsAlive);
    }

    [Fact]
    public void MenuManagerAttachesAndDetachesMenus()
    {
        using var layer = new Layer();
        var kept = new MenuDescriptor();
        var refused = new MenuDescriptor();
        var left = new MenuDescriptor();
        foreach (var descriptor in new[] { kept, refused, left })
            layer.MenuManager.AddMenu(descriptor);
        Assert.Equal(3, layer.Cad.AttachedMenus.Count);

        layer.MenuManager.RemoveMenu(kept);
        Assert.Equal(2, layer.Cad.AttachedMenus.Count);
        Assert.Throws<KeyNotFoundException>(() => layer.MenuManager.RemoveMenu(kept));

        layer.Cad.RefuseDetach = true;
        Assert.Equal("Unable to detach context menu", Assert.Throws<Exception>(() => layer.MenuManager.RemoveMenu(refused)).Message);
        Assert.Throws<KeyNotFoundException>(() => layer.MenuManager.RemoveMenu(refused));
        Assert.Equal(2, layer.Cad.AttachedMenus.Count);

        layer.Cad.RefuseDetach = false;
        layer.MenuManager.Dispose();
        Assert.Single(layer.Cad.AttachedMenus);
    }

    [Fact]
    public void ContextMenuFactoryGivesANewMenuEachCall()
    {
        using var layer = new Layer();

        Assert.NotSame(layer.ContextMenuFactory.Create(), layer.ContextMenuFactory.Create());

        layer.ContextMenuFactory.Dispose();
        Assert.Throws<ObjectDisposedException>(() => layer.ContextMenuFactory.Create());
    }

    [Fact]
    public void OsnapManagerRegistersAndRemovesModes()
    {
        using var layer = new Layer();
        var removed = new Mode();
        layer.OsnapManager.AddCustomOsnapMode(removed);
        layer.OsnapManager.AddCustomOsnapMode(new Mode());
        Assert.Equal(2, layer.Cad.OsnapModes.Count);

        layer.OsnapManager.RemoveCustomOsnapMode(removed);
        Assert.Single(layer.Cad.OsnapModes);
        Assert.Throws<KeyNotFoundException>(() => layer.OsnapManager.RemoveCustomOsnapMode(removed));

        layer.OsnapManager.Dispose();
        Assert.Empty(layer.Cad.OsnapModes);
    }

    [Fact]
    public void WindowManagerGivesTheHostsMainWindow()
    {
        using var layer = new Layer();

        Assert.Equal(layer.Cad.MainWindow, layer.WindowManager.GetCadWindowHandler());
    }

    [Fact]
    public unsafe void HostServicesRefuseANullHostPointer()
    {
        using var layer = new Layer();
        var refusals = new Dictionary<string, Action>
        {
            ["cadWindowManager"] = () => new CadWindowManagerInternal(null),
            ["inputManager"] = () => new InputManagerInternal(null),
            ["cadPrimitivesFactoryInternal"] = () => new JigFactoryInternal(layer.Cad.JigFactory, null),
            ["dbMTextCookieFactory"] = () => new MTextCreatorInternal(layer.Cad.PrimitivesFactory, null),
            ["entityToMeshConverter"] = () => new EntityToMeshConverterInternal(layer.Environment, layer.Logger, null),
            ["variablesManager"] = () => new EnvironmentVariablesManagerInternal(null),
            ["protectionManager"] = () => new ProtectionManagerInternal(null),
            ["mc3DPartsManipulator"] = () => new Mc3DPartsManipulatorInternal(null),
            ["mcFlattenService"] = () => new CliMcFlattenService(null),
            ["filer"] = () => new DbFiler(null),
            ["factory"] = () => new CadPaletteSetFactoryInternal(null),
            ["customOsnapActivator"] = () => new Galmeria.CadInterop.CustomOsnapMode.Internal.CustomOsnapActivatorInternal(null),
            ["jig"] = () => new JigController(null),
        };

        foreach (var (name, create) in refusals)
            Assert.Equal(name, Assert.Throws<ArgumentNullException>(create).ParamName);
    }

    private sealed class Mode : ICustomOsnapMode
    {
    }
}
