using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// The layer's native input context reactor: the host's view of it, then the handle of its managed
/// part.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct InputContextReactor
{
    private long m_data;
}

/// <summary>
/// The layer's native input point monitor, laid out as the input context reactor.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
[NativeCppClass]
internal struct InputPointMonitor
{
    private long m_data;
}
