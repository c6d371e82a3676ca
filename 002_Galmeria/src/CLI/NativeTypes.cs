/*
 * Declares two opaque 8-byte native class types, each backed by one long, which managed code
 * reaches only through pointers.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace CLI {
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct ICLIMouseClickedReactor
{
    private long storage;
}
}

namespace Native {
[StructLayout(LayoutKind.Sequential, Size = 8)]
[NativeCppClass]
internal struct IGateMouseClickedApplicationReactor
{
    private long storage;
}
}
