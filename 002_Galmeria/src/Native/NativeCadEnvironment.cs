using System.Runtime.InteropServices;

namespace Native
{
    /// <summary>
    /// The host's services, handed to the layer at start; the inheritor register comes first.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal unsafe struct NativeCadEnvironment
    {
        public ICadDbObjectInheritorRegister* InheritorRegister;
        public IDocManager* DocManager;
        public IOpenCadObjectService* OpenCadObjectService;
        public ICadPrimitivesFactory* CadPrimitivesFactory;
        public IDbMTextCookieFactory* MTextCookieFactory;
        public ICadCommandManager* CadCommandManager;
        public IDbObjectReactorListenerRegister* ListenerRegister;
        public IOnIdleReactor* OnIdleReactor;
        public IDocManagerReactor* DocManagerReactor;
        public IEditorReactor* EditorReactor;
        public IQuitReactor* QuitReactor;
        public IViewReactorManager* ViewReactorManager;
        public ICadPaletteSetFactory* PaletteSetFactory;
        public IEditorUIContextMenuAttacher* ContextMenuAttacher;
        public IEditorUIContextMenuFactory* ContextMenuFactory;
        public ICustomOsnapManager* CustomOsnapManager;
        public ICustomOsnapActivator* CustomOsnapActivator;
        public ICustomOsnapInfoFactory* CustomOsnapInfoFactory;
        public ICustomOsnapModeFactory* CustomOsnapModeFactory;
        public IGiGlyphFactory* GlyphFactory;
        public ICadWindowManager* CadWindowManager;
        public IInputManager* InputManager;
        public IJigFactory* JigFactory;
        public IEntityToMeshConverter* EntityToMeshConverter;
        public IEnvironmentVariablesManager* EnvironmentVariablesManager;
        public IProtectionManager* ProtectionManager;
        public IMc3DPartsManipulator* PartsManipulator;
        public IMcFlattenService* FlattenService;
        public IUnknownExceptionInfoProvider* UnknownExceptionInfoProvider;
    }

    internal struct IUnknownExceptionInfoProvider
    {
    }

    /// <summary>
    /// An object's id in the host: one 8-byte handle.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct ObjectId
    {
        public long Handle;
    }

    internal unsafe struct ICadDbObjectInheritorRegister
    {
        public Vtbl* vtbl;

        public struct Vtbl
        {
            /// <summary>
            /// Registers a class by name with the callback that makes one of its objects; the host
            /// answers the class's descriptor.
            /// </summary>
            public delegate* unmanaged[Cdecl]<ICadDbObjectInheritorRegister*, char*, nint, CadObjectDescriptor*, ErrorStatus> Register;
        }
    }

    /// <summary>
    /// The host's handle of a registered class.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal unsafe struct CadObjectDescriptor
    {
        public void* Handle;
    }
}
