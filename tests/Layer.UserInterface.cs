using Galmeria.CadInterop;
using Galmeria.CadInterop.CadPalettes;
using Galmeria.CadInterop.CadPalettes.Internal;
using Galmeria.CadInterop.CustomOsnapMode.Internal;
using Galmeria.CadInterop.EditorContextMenu.Internal;
using Galmeria.CadInterop.Services.Internal;
// The 001 copies of the osnap classes live in Galmeria.CadInterop too; the 002 copies are joined.
using CustomOsnapActivatorInternal = Galmeria.CadInterop.CustomOsnapMode.Internal.CustomOsnapActivatorInternal;
using CustomOsnapInfoFactory = Galmeria.CadInterop.CustomOsnapMode.Internal.CustomOsnapInfoFactory;
using CustomOsnapModeFactory = Galmeria.CadInterop.CustomOsnapMode.Internal.CustomOsnapModeFactory;
using GiGlyphFactory = Galmeria.CadInterop.CustomOsnapMode.Internal.GiGlyphFactory;

/// <summary>
/// Palettes, context menus, custom osnaps and the other host services, joined as the holder joins them.
/// </summary>
internal sealed unsafe partial class Layer
{
    public CadPaletteSetFactoryInternal PaletteSetFactory;
    public CadPaletteManagerInternal PaletteManager;
    public ContextMenuFactoryInternal ContextMenuFactory;
    public EditorUIContextMenuManagerInternal MenuManager;
    public CustomOsnapManagerInternal OsnapManager;
    public CustomOsnapActivatorInternal OsnapActivator;
    public CadWindowManagerInternal WindowManager;
    public InputManagerInternal InputManager;
    public JigFactoryInternal JigFactory;
    public EntityToMeshConverterInternal EntityToMeshConverter;
    public EnvironmentVariablesManagerInternal EnvironmentVariables;
    public ProtectionManagerInternal ProtectionManager;

    partial void CreateUserInterfaceServices()
    {
        PaletteSetFactory = new CadPaletteSetFactoryInternal(Cad.PaletteSetFactory);
        PaletteManager = new CadPaletteManagerInternal();
        ContextMenuFactory = new ContextMenuFactoryInternal();
        MenuManager = new EditorUIContextMenuManagerInternal(Cad.MenuAttacher, Cad.MenuFactory, Environment, Logger);
        OsnapManager = new CustomOsnapManagerInternal(Cad.OsnapManager, new GiGlyphFactory(Cad.GlyphFactory, Environment, Logger),
            new CustomOsnapInfoFactory(Cad.OsnapInfoFactory, Environment, Logger), new CustomOsnapModeFactory(Cad.OsnapModeFactory));
        OsnapActivator = new CustomOsnapActivatorInternal(Cad.OsnapActivator);
        WindowManager = new CadWindowManagerInternal(Cad.WindowManager);
        InputManager = new InputManagerInternal(Cad.InputManager);
        JigFactory = new JigFactoryInternal(Cad.JigFactory, PrimitivesFactory);
        EntityToMeshConverter = new EntityToMeshConverterInternal(Environment, Logger, Cad.EntityToMeshConverter);
        EnvironmentVariables = new EnvironmentVariablesManagerInternal(Cad.EnvironmentVariables);
        ProtectionManager = new ProtectionManagerInternal(Cad.ProtectionManager);
    }
}
