namespace CLI
{
    /// <summary>
    /// The layer's monitor of a palette as the host sees it: the host tells it that the palette
    /// was closed or resized.
    /// </summary>
    internal unsafe struct ICadPaletteStateMonitor
    {
        public Vtbl* vtbl;

        public struct Vtbl
        {
            public delegate* unmanaged[Cdecl]<ICadPaletteStateMonitor*, void> Closed;
            public delegate* unmanaged[Cdecl]<ICadPaletteStateMonitor*, int, int, void> SizeChanged;
        }
    }
}
