/*
 * Binds one native palette set to the factory that created it and to the shared map of managed
 * wrappers keyed by the set's pointer, so a single call removes it from both.
 */
using System;
using System.Runtime.CompilerServices;
using Galmeria.CadInterop.CadPalettes;

namespace Galmeria.CadInterop;

internal class PaletteSetDeleteHelper
{
    public unsafe PaletteSetDeleteHelper(
        Native.ICadPaletteSet* paletteSet,
        Native.ICadPaletteSetFactory* factory,
        System.Collections.Generic.Dictionary<nint, CadPaletteSet> paletteSets)
    {
        Guard.ThrowIf.Argument.IsNullPointer(paletteSet, nameof(paletteSet));
        Guard.ThrowIf.Argument.IsNullPointer(factory, nameof(factory));
        Guard.ThrowIf.Argument.IsNull(paletteSets, nameof(paletteSets));

        m_paletteSet = paletteSet;
        m_factory = factory;
        m_paletteSets = paletteSets;
    }

    /// <summary>
    /// Deletes the set in the host, then drops it from the map.
    /// </summary>
    public unsafe void Delete()
    {
        // A failing host result throws before the map is touched, so the entry stays; Remove on a
        // key that is already gone just returns false.
        Throw.IfFail(m_factory->vtbl->Delete(m_factory, m_paletteSet));
        m_paletteSets.Remove((nint)m_paletteSet);
    }

    private unsafe Native.ICadPaletteSet* m_paletteSet;

    private unsafe Native.ICadPaletteSetFactory* m_factory;

    private System.Collections.Generic.Dictionary<nint, CadPaletteSet> m_paletteSets;
}
