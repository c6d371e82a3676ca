/*
 * Opaque 16-byte struct matching a native C++ class's memory layout.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Native
{
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    [NativeCppClass]
    internal struct CadDbEntityDelegates
    {
        /// <summary>
        /// Only eight bytes declared; the Size attribute pads to sixteen.
        /// </summary>
        private long data;
    }
}
