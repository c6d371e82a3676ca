/*
 * Wraps a native palette pointer together with a state monitor that reports whether the CAD system
 * has closed the palette. Every liveness check goes through CadPaletteStateMonitor_CheckIsAlive.
 * Size notifications are turned into SizeChanged events.
 */
using System;
using Galmeria.CadInterop.CadPalettes;

sealed partial class CadPaletteInternal : ICadPalette, ICadPaletteStateMonitorWatcher
{
    public PaletteId Id
    {
        get
        {
            return m_paletteId;
        }
    }

    public unsafe bool IsAlive
    {
        get
        {
            // The monitor, not the palette pointer, answers the liveness question, because the
            // palette may already be closed by the CAD system.
            bool result = CadPaletteStateMonitor_CheckIsAlive(m_monitor);
            GC.KeepAlive(this);
            return result;
        }
    }

    public void OnSizeChanged(int width, int height)
    {
        // Height is passed before width to the dimensions constructor.
        CadPaletteDimensions dimensions = new CadPaletteDimensions(height, width);
        SizeChanged?.Invoke(this, new CadPaletteDimensionsEventArgs(dimensions));
    }

    public event EventHandler<CadPaletteDimensionsEventArgs> SizeChanged;

    /// <summary>
    /// The pointer is returned only after the liveness check passes. On a closed palette this
    /// throws instead of returning a stale pointer.
    /// </summary>
    internal unsafe Native.ICadPalette* GetObject()
    {
        ThrowIfDead();
        return m_cadPalette;
    }

    unsafe void ThrowIfDead()
    {
        if (!CadPaletteStateMonitor_CheckIsAlive(m_monitor))
        {
            throw new System.InvalidOperationException("Palette was closed by CAD system");
        }
        GC.KeepAlive(this);
    }

    /// <summary>
    /// This pointer is only safe to use while the monitor reports the palette as alive.
    /// </summary>
    private unsafe Native.ICadPalette* m_cadPalette;
    private PaletteId m_paletteId;
    private unsafe CadPaletteStateMonitor* m_monitor;
}
