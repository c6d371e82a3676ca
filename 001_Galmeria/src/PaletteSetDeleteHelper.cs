/*
 * Keeps a native palette set pointer, its factory, and the shared map from native pointers to
 * managed palette sets.
 */
using Galmeria.CadInterop.CadPalettes;

internal class PaletteSetDeleteHelper
{
    /// <summary>
    /// All three arguments must be non-null. The dictionary is stored by reference, so the helper
    /// shares the caller's map instead of holding a copy.
    /// </summary>
    public unsafe PaletteSetDeleteHelper(Native.ICadPaletteSet* paletteSet, Native.ICadPaletteSetFactory* factory,
        System.Collections.Generic.Dictionary<System.IntPtr, CadPaletteSet> paletteSets)
    {
        Guard.ThrowIf.Argument.IsNullPointer(paletteSet, "paletteSet");
        Guard.ThrowIf.Argument.IsNullPointer(factory, "factory");
        Guard.ThrowIf.Argument.IsNull(paletteSets, "paletteSets");
        m_paletteSet = paletteSet;
        m_factory = factory;
        m_paletteSets = paletteSets;
    }

    private unsafe Native.ICadPaletteSet* m_paletteSet;
    private unsafe Native.ICadPaletteSetFactory* m_factory;
    private System.Collections.Generic.Dictionary<System.IntPtr, CadPaletteSet> m_paletteSets;
}
