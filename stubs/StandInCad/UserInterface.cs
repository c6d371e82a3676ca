// Stand-in for the native CAD host: its palette sets and palettes, its editor context menus, its
// custom object snap modes, its main window, and the services that the layer does not call
// through (among them the protection manager, the host's licence check, which grants nothing).
// A test plays the CAD user: it closes and resizes palettes and tells the attacher to refuse.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace StandInCad;

internal sealed unsafe partial class Cad
{
    public readonly List<PaletteSet> PaletteSets = new();

    /// <summary>
    /// The attached menus by the descriptor the attacher gave them.
    /// </summary>
    public readonly Dictionary<nint, nint> AttachedMenus = new();

    /// <summary>
    /// The registered osnap modes, in order.
    /// </summary>
    public readonly List<nint> OsnapModes = new();

    /// <summary>
    /// The user's menus are busy: the attacher refuses to detach.
    /// </summary>
    public bool RefuseDetach;

    private nint m_lastMenuDescriptor;

    /// <summary>
    /// The handle of the main window.
    /// </summary>
    public nint MainWindow { get; private set; }

    public Native.ICadPaletteSetFactory* PaletteSetFactory { get; private set; }
    public Native.IEditorUIContextMenuFactory* MenuFactory { get; private set; }
    public Native.IEditorUIContextMenuAttacher* MenuAttacher { get; private set; }
    public Native.ICustomOsnapManager* OsnapManager { get; private set; }
    public Native.ICustomOsnapModeFactory* OsnapModeFactory { get; private set; }
    public Native.IGiGlyphFactory* GlyphFactory { get; private set; }
    public Native.ICustomOsnapInfoFactory* OsnapInfoFactory { get; private set; }
    public Native.ICustomOsnapActivator* OsnapActivator { get; private set; }
    public Native.ICadWindowManager* WindowManager { get; private set; }
    public Native.IInputManager* InputManager { get; private set; }
    public Native.IJigFactory* JigFactory { get; private set; }
    public Native.IEntityToMeshConverter* EntityToMeshConverter { get; private set; }
    public Native.IEnvironmentVariablesManager* EnvironmentVariables { get; private set; }
    public Native.IProtectionManager* ProtectionManager { get; private set; }

    partial void CreateUserInterfaceHost()
    {
        MainWindow = (nint)Keep(HostObject.Create<MainWindowHost>(this));
        PaletteSetFactory = Keep(HostObject.Create<Native.ICadPaletteSetFactory, Native.ICadPaletteSetFactory.Vtbl>(new()
        {
            Create = &CreatePaletteSet,
            Delete = &DeletePaletteSet,
        }, this));
        MenuFactory = Keep(HostObject.Create<Native.IEditorUIContextMenuFactory, Native.IEditorUIContextMenuFactory.Vtbl>(new() { Create = &CreateMenu }, this));
        MenuAttacher = Keep(HostObject.Create<Native.IEditorUIContextMenuAttacher, Native.IEditorUIContextMenuAttacher.Vtbl>(new()
        {
            Attach = &AttachMenu,
            Detach = &DetachMenu,
        }, this));
        OsnapManager = Keep(HostObject.Create<Native.ICustomOsnapManager, Native.ICustomOsnapManager.Vtbl>(new()
        {
            AddMode = &AddOsnapMode,
            RemoveMode = &RemoveOsnapMode,
        }, this));
        OsnapModeFactory = Keep(HostObject.Create<Native.ICustomOsnapModeFactory, Native.ICustomOsnapModeFactory.Vtbl>(new() { Create = &CreateOsnapMode }, this));
        GlyphFactory = Keep(HostObject.Create<Native.IGiGlyphFactory, Native.IGiGlyphFactory.Vtbl>(new() { Create = &CreateGlyph }, this));
        OsnapInfoFactory = Keep(HostObject.Create<Native.ICustomOsnapInfoFactory, Native.ICustomOsnapInfoFactory.Vtbl>(new() { Create = &CreateOsnapInfo }, this));
        WindowManager = Keep(HostObject.Create<Native.ICadWindowManager, Native.ICadWindowManager.Vtbl>(new() { MainWindow = &GetMainWindow }, this));
        OsnapActivator = Keep(HostObject.Create<Native.ICustomOsnapActivator>(this));
        InputManager = Keep(HostObject.Create<Native.IInputManager>(this));
        JigFactory = Keep(HostObject.Create<Native.IJigFactory>(this));
        EntityToMeshConverter = Keep(HostObject.Create<Native.IEntityToMeshConverter>(this));
        EnvironmentVariables = Keep(HostObject.Create<Native.IEnvironmentVariablesManager>(this));
        ProtectionManager = Keep(HostObject.Create<Native.IProtectionManager>(this));
    }

    /// <summary>
    /// The user closes a palette: its monitor is told.
    /// </summary>
    public void Close(Palette palette)
    {
        palette.Closed = true;
        if (palette.Monitor != null)
            palette.Monitor->vtbl->Closed(palette.Monitor);
    }

    /// <summary>
    /// The user resizes an open palette: its monitor is told.
    /// </summary>
    public void Resize(Palette palette, int width, int height)
    {
        if (palette.Closed)
            throw new InvalidOperationException("The palette is closed");
        palette.Monitor->vtbl->SizeChanged(palette.Monitor, width, height);
    }

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.ErrorStatus CreatePaletteSet(Native.ICadPaletteSetFactory* self, Native.ICadPaletteSet** paletteSet)
    {
        var cad = State<Cad>(self);
        var set = new PaletteSet { Cad = cad };
        set.Native = cad.Keep(HostObject.Create<Native.ICadPaletteSet, Native.ICadPaletteSet.Vtbl>(new() { AddPalette = &AddPalette }, set));
        cad.PaletteSets.Add(set);
        *paletteSet = set.Native;
        return Native.ErrorStatus.eOk;
    }

    /// <summary>
    /// Deleting a set closes its open palettes.
    /// </summary>
    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.ErrorStatus DeletePaletteSet(Native.ICadPaletteSetFactory* self, Native.ICadPaletteSet* paletteSet)
    {
        var cad = State<Cad>(self);
        var set = cad.PaletteSets.SingleOrDefault(s => s.Native == paletteSet);
        if (set == null)
            return Native.ErrorStatus.eKeyNotFound;
        foreach (var palette in set.Palettes.Where(p => !p.Closed))
            cad.Close(palette);
        cad.PaletteSets.Remove(set);
        return Native.ErrorStatus.eOk;
    }

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.ErrorStatus AddPalette(Native.ICadPaletteSet* self, Native.ICadPalette** palette)
    {
        var set = State<PaletteSet>(self);
        var added = new Palette();
        added.Native = set.Cad.Keep(HostObject.Create<Native.ICadPalette, Native.ICadPalette.Vtbl>(new() { SetStateMonitor = &SetStateMonitor }, added));
        set.Palettes.Add(added);
        *palette = added.Native;
        return Native.ErrorStatus.eOk;
    }

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static void SetStateMonitor(Native.ICadPalette* self, CLI.ICadPaletteStateMonitor* monitor) => State<Palette>(self).Monitor = monitor;

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.ErrorStatus CreateMenu(Native.IEditorUIContextMenuFactory* self, Native.IEditorUIContextMenu** menu)
    {
        var cad = State<Cad>(self);
        *menu = cad.Keep(HostObject.Create<Native.IEditorUIContextMenu>(cad));
        return Native.ErrorStatus.eOk;
    }

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.ErrorStatus AttachMenu(Native.IEditorUIContextMenuAttacher* self, Native.IEditorUIContextMenu* menu, nint* descriptor)
    {
        var cad = State<Cad>(self);
        *descriptor = ++cad.m_lastMenuDescriptor;
        cad.AttachedMenus.Add(*descriptor, (nint)menu);
        return Native.ErrorStatus.eOk;
    }

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static byte DetachMenu(Native.IEditorUIContextMenuAttacher* self, nint descriptor)
    {
        var cad = State<Cad>(self);
        return !cad.RefuseDetach && cad.AttachedMenus.Remove(descriptor) ? (byte)1 : (byte)0;
    }

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.ErrorStatus AddOsnapMode(Native.ICustomOsnapManager* self, Native.ICustomOsnapMode* mode)
    {
        var cad = State<Cad>(self);
        if (cad.OsnapModes.Contains((nint)mode))
            return Native.ErrorStatus.eDuplicateKey;
        cad.OsnapModes.Add((nint)mode);
        return Native.ErrorStatus.eOk;
    }

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.ErrorStatus RemoveOsnapMode(Native.ICustomOsnapManager* self, Native.ICustomOsnapMode* mode)
    {
        return State<Cad>(self).OsnapModes.Remove((nint)mode) ? Native.ErrorStatus.eOk : Native.ErrorStatus.eKeyNotFound;
    }

    /// <summary>
    /// A mode is made of a glyph and an info that this host made.
    /// </summary>
    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.ErrorStatus CreateOsnapMode(Native.ICustomOsnapModeFactory* self, Native.IGiGlyph* glyph, Native.ICustomOsnapInfo* info, Native.ICustomOsnapMode** mode)
    {
        var cad = State<Cad>(self);
        if (glyph == null || info == null)
        {
            *mode = null;
            return Native.ErrorStatus.eInvalidInput;
        }
        *mode = cad.Keep(HostObject.Create<Native.ICustomOsnapMode>(cad));
        return Native.ErrorStatus.eOk;
    }

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.ErrorStatus CreateGlyph(Native.IGiGlyphFactory* self, Native.IGiGlyph** glyph)
    {
        var cad = State<Cad>(self);
        *glyph = cad.Keep(HostObject.Create<Native.IGiGlyph>(cad));
        return Native.ErrorStatus.eOk;
    }

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static Native.ErrorStatus CreateOsnapInfo(Native.ICustomOsnapInfoFactory* self, Native.ICustomOsnapInfo** info)
    {
        var cad = State<Cad>(self);
        *info = cad.Keep(HostObject.Create<Native.ICustomOsnapInfo>(cad));
        return Native.ErrorStatus.eOk;
    }

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static nint GetMainWindow(Native.ICadWindowManager* self) => State<Cad>(self).MainWindow;

    private struct MainWindowHost { }
}

internal sealed unsafe class PaletteSet
{
    public Cad Cad;
    public readonly List<Palette> Palettes = new();
    public Native.ICadPaletteSet* Native;
}

internal sealed unsafe class Palette
{
    public bool Closed;
    public CLI.ICadPaletteStateMonitor* Monitor;
    public Native.ICadPalette* Native;
}
