/*
 * Wraps one native palette set. AddPalette asks the host for a palette, allocates an unmanaged
 * CadPaletteStateMonitor, builds the CadPaletteInternal wrapper around both, and only then
 * constructs the monitor with that wrapper and the native palette. Destroy runs the callback given
 * at construction at most once and then forgets the native pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace Galmeria.CadInterop.CadPalettes.Internal
{
    /// <summary>
    /// Внутренняя реализация интерфейса <see cref="ICadPaletteSetInternal"/>
    /// </summary>
    internal sealed unsafe class CadPaletteSetInternal : ICadPaletteSetInternal
    {
        private Native.ICadPaletteSet* m_cadPaletteSet;
        /// <summary>
        /// Run by Destroy; the factory supplies its delete helper's Delete here.
        /// </summary>
        private Action m_onDestroy;
        private PaletteSetId m_paletteSetId;

        internal CadPaletteSetInternal(Native.ICadPaletteSet* cadPaletteSet, Action onDestroy, PaletteSetId paletteSetId)
        {
            m_cadPaletteSet = cadPaletteSet;
            m_onDestroy = onDestroy;
            m_paletteSetId = paletteSetId;
            Guard.ThrowIf.Argument.IsNullPointer(cadPaletteSet, nameof(cadPaletteSet));
            Guard.ThrowIf.Argument.IsNull(onDestroy, nameof(onDestroy));
            Guard.ThrowIf.Argument.IsNull(paletteSetId, nameof(paletteSetId));
        }

        /// <summary>
        /// Wraps the native set's address, the same value the factory uses as this set's dictionary
        /// key.
        /// </summary>
        public PaletteSetId Id => m_paletteSetId;

        /// <summary>
        /// Has the host add a palette to the set and watches it through a state monitor.
        /// </summary>
        public ICadPalette AddPalette()
        {
            Native.ICadPalette* cadPalette = null;
            Throw.IfFail(m_cadPaletteSet->vtbl->AddPalette(m_cadPaletteSet, &cadPalette));

            // NativeMemory.Alloc does not zero the block, so the monitor holds undefined bytes
            // until Construct runs below; the size is that of one CadPaletteStateMonitor.
            var monitor = (CadPaletteStateMonitor*)NativeMemory.Alloc((nuint)sizeof(CadPaletteStateMonitor));
            var palette = new CadPaletteInternal(cadPalette, new PaletteId((nint)cadPalette), monitor);
            // Construct takes the palette wrapper, so it can only run after the wrapper has been
            // built around the still-unconstructed monitor pointer.
            CadPaletteStateMonitor.Construct(monitor, palette, cadPalette);
            return palette;
        }

        public void Destroy()
        {
            // A null pointer marks a destroyed set, so a second Destroy call does nothing and the
            // callback runs at most once.
            if (m_cadPaletteSet != null)
            {
                m_onDestroy();
                m_cadPaletteSet = null;
            }
        }
    }
}
