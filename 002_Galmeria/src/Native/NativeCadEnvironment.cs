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
