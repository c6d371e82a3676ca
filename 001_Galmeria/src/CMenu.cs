using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// The native menu a context menu holds; reached only through pointers.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct CMenu
{
    private long m_data;
}
