/*
 * Wraps one host palette and asks the native state monitor whether the palette is still open
 * before handing out its pointer. The host reports resizes through OnSizeChanged, which turns the
 * width and height into a CadPaletteDimensions and raises SizeChanged.
 */
using System;
using Galmeria.CadInterop.CadPalettes;

namespace Galmeria.CadInterop;

internal sealed class CadPaletteInternal : ICadPalette, ICadPaletteStateMonitorWatcher
{
    internal unsafe CadPaletteInternal(Native.ICadPalette* cadPalette, PaletteId paletteId, CadPaletteStateMonitor* monitor)
    {
        Guard.ThrowIf.Argument.IsNullPointer(cadPalette, nameof(cadPalette));
        Guard.ThrowIf.Argument.IsNull(paletteId, nameof(paletteId));
        Guard.ThrowIf.Argument.IsNullPointer(monitor, nameof(monitor));
        m_cadPalette = cadPalette;
        m_paletteId = paletteId;
        m_monitor = monitor;
    }

    public PaletteId Id => m_paletteId;

    public unsafe bool IsAlive
    {
        get
        {
            var isMonitorAlive = Module1.IsPaletteStateMonitorAlive(m_monitor);
            // Keeps this wrapper reachable until the monitor query has returned, so it is not
            // collected while its monitor pointer is still in use.
            GC.KeepAlive(this);
            return isMonitorAlive;
        }
    }

    public void OnSizeChanged(int width, int height)
    {
        // The record takes height first, so the arguments are swapped here. For example, width 300
        // and height 200 become Height 200, Width 300.
        var argument = new CadPaletteDimensions(height, width);
    
        raise_SizeChanged(this, new CadPaletteDimensionsEventArgs(argument));
    }
    
    public event EventHandler<CadPaletteDimensionsEventArgs>? SizeChanged;

    [System.Runtime.CompilerServices.SpecialName]
    protected void raise_SizeChanged(
        object? sender,
        CadPaletteDimensionsEventArgs e)
    {
        // Copying the delegate first means an unsubscribe between the check and the call cannot
        // leave a null handler.
        var handler = this.SizeChanged;
        if (handler is not null)
            handler(sender, e);
    }

    internal unsafe Native.ICadPalette* GetObject()
    {
        // Throws InvalidOperationException once the host has closed the palette, so a closed
        // palette's pointer is never returned.
        ThrowIfDead();
        return m_cadPalette;
    }

    private unsafe void ThrowIfDead()
    {
        if (!Module1.IsPaletteStateMonitorAlive(m_monitor))
        {
            throw new InvalidOperationException("Palette was closed by CAD system");
        }
        GC.KeepAlive(this);
    }

    private unsafe Native.ICadPalette* m_cadPalette;

    private PaletteId m_paletteId;

    private unsafe CadPaletteStateMonitor* m_monitor;
}
