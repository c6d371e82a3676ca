// Stand-in for the native CAD host: a host interface lives in unmanaged memory as a pointer to its
// table of functions followed by a GCHandle of the stand-in's managed state for it.
using System.Runtime.InteropServices;

namespace StandInCad;

internal static unsafe class HostObject
{
    public static T* Create<T, TVtbl>(TVtbl vtbl, object state) where T : unmanaged where TVtbl : unmanaged
    {
        var table = (TVtbl*)NativeMemory.Alloc((nuint)sizeof(TVtbl));
        *table = vtbl;
        return (T*)Create(table, state);
    }

    /// <summary>
    /// An interface that the layer never calls through: no table of functions.
    /// </summary>
    public static T* Create<T>(object state) where T : unmanaged => (T*)Create(null, state);

    public static TState State<TState>(void* host) => (TState)GCHandle.FromIntPtr(((nint*)host)[1]).Target;

    public static void Free(void* host)
    {
        GCHandle.FromIntPtr(((nint*)host)[1]).Free();
        NativeMemory.Free((void*)((nint*)host)[0]);
        NativeMemory.Free(host);
    }

    private static void* Create(void* table, object state)
    {
        var host = (nint*)NativeMemory.Alloc((nuint)(2 * sizeof(nint)));
        host[0] = (nint)table;
        host[1] = GCHandle.ToIntPtr(GCHandle.Alloc(state));
        return host;
    }
}
