using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

/// <summary>
/// The layer's monitor of one host palette: the host's view of it (the table of the functions the
/// host calls) first, then the handle of its watcher, then the palette, which is cleared when the
/// host closes it. The monitor stays allocated after that, because the palette's wrapper keeps
/// asking it whether the palette is alive.
/// </summary>
internal unsafe partial struct CadPaletteStateMonitor
{
    private static readonly CLI.ICadPaletteStateMonitor.Vtbl* s_vtbl = NewVtbl();

    /// <summary>
    /// Builds the monitor in place and hands it to the palette.
    /// </summary>
    internal static void Construct(CadPaletteStateMonitor* monitor, ICadPaletteStateMonitorWatcher watcher, Native.ICadPalette* palette)
    {
        var slots = (nint*)monitor;
        slots[0] = (nint)s_vtbl;
        Module1.AllocPaletteWatcherHandle((PaletteWatcherHandle*)(slots + 1), watcher);
        slots[2] = (nint)palette;
        palette->vtbl->SetStateMonitor(palette, (CLI.ICadPaletteStateMonitor*)monitor);
    }

    internal static bool CheckIsAlive(CadPaletteStateMonitor* monitor) => ((nint*)monitor)[2] != 0;

    private static CLI.ICadPaletteStateMonitor.Vtbl* NewVtbl()
    {
        var vtbl = (CLI.ICadPaletteStateMonitor.Vtbl*)NativeMemory.Alloc((nuint)sizeof(CLI.ICadPaletteStateMonitor.Vtbl));
        vtbl->Closed = &Closed;
        vtbl->SizeChanged = &SizeChanged;
        return vtbl;
    }

    /// <summary>
    /// The host closed the palette: the monitor forgets it and lets its watcher go.
    /// </summary>
    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static void Closed(CLI.ICadPaletteStateMonitor* monitor)
    {
        var slots = (nint*)monitor;
        slots[2] = 0;
        Module1.FreePaletteWatcherHandle((PaletteWatcherHandle*)(slots + 1));
    }

    [UnmanagedCallersOnly(CallConvs = new[] { typeof(CallConvCdecl) })]
    private static void SizeChanged(CLI.ICadPaletteStateMonitor* monitor, int width, int height)
    {
        Module1.GetPaletteWatcher((PaletteWatcherHandle*)((nint*)monitor + 1)).OnSizeChanged(width, height);
    }
}
