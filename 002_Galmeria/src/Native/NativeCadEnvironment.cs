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

    internal struct ICadDbObjectInheritorRegister
    {
    }
}
