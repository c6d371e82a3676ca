/*
 * Mirrors a native C++ class as an opaque 24-byte block, used through pointers.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 24)]
[NativeCppClass]
internal struct InputPointFilter
{
    private long m_data;
}
