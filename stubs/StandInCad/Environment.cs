// Stand-in for the native CAD host: the environment it hands the layer at start, and the line it
// logs through the layer's logger once the layer has started.
using System.Runtime.InteropServices;
using Galmeria.CadInterop;

namespace StandInCad;

internal sealed unsafe partial class Cad
{
    private Native.NativeCadEnvironment* m_environment;

    /// <summary>
    /// Every service of the host, for Module1.InitInterop.
    /// </summary>
    public Native.NativeCadEnvironment* Environment
    {
        get
        {
            if (m_environment == null)
            {
                m_environment = (Native.NativeCadEnvironment*)NativeMemory.AllocZeroed((nuint)sizeof(Native.NativeCadEnvironment));
                *m_environment = new Native.NativeCadEnvironment
                {
                    InheritorRegister = InheritorRegister,
                    DocManager = DocManager,
                    OpenCadObjectService = OpenService,
                    CadPrimitivesFactory = PrimitivesFactory,
                    MTextCookieFactory = MTextCookieFactory,
                    CadCommandManager = CommandManager,
                    ListenerRegister = ListenerRegister,
                    OnIdleReactor = OnIdleReactor,
                    DocManagerReactor = DocManagerReactor,
                    EditorReactor = EditorReactor,
                    QuitReactor = QuitReactor,
                    ViewReactorManager = ViewReactorManager,
                    PaletteSetFactory = PaletteSetFactory,
                    ContextMenuAttacher = MenuAttacher,
                    ContextMenuFactory = MenuFactory,
                    CustomOsnapManager = OsnapManager,
                    CustomOsnapActivator = OsnapActivator,
                    CustomOsnapInfoFactory = OsnapInfoFactory,
                    CustomOsnapModeFactory = OsnapModeFactory,
                    GlyphFactory = GlyphFactory,
                    CadWindowManager = WindowManager,
                    InputManager = InputManager,
                    JigFactory = JigFactory,
                    EntityToMeshConverter = EntityToMeshConverter,
                    EnvironmentVariablesManager = EnvironmentVariables,
                    ProtectionManager = ProtectionManager,
                    PartsManipulator = PartsManipulator,
                    FlattenService = FlattenService,
                    UnknownExceptionInfoProvider = Keep(HostObject.Create<Native.IUnknownExceptionInfoProvider>(this)),
                };
            }
            return m_environment;
        }
    }

    /// <summary>
    /// The host logs through the logger the layer made at start.
    /// </summary>
    public void Log(CLI.ILogger.LogLevel level, string message)
    {
        var logger = (CLI.ILogger*)MainApplicationEntryPoint.nativeLogger;
        fixed (char* text = message)
        {
            logger->vtbl->Log(logger, level, text);
        }
    }
}
