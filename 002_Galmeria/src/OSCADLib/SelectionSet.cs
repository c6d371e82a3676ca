/*
 * Reserves an opaque 56-byte block laid out as a native C++ class.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace OSCADLib
{
    [StructLayout(LayoutKind.Sequential, Size = 56)]
    [NativeCppClass]
    internal struct SelectionSet
    {
        /// <summary>
        /// This field gives 8-byte alignment; the Size setting supplies the remaining bytes.
        /// </summary>
        long alignment;
    }
}
