/*
 * Two types. CadPaletteSetInternal pairs a native palette-set pointer with its PaletteSetId and a
 * callback that runs when the set is destroyed. CadPaletteSetFactoryInternal holds a native
 * factory pointer and a dictionary of palette sets keyed by IntPtr, and it disposes each stored
 * set when its unmanaged resources are freed.
 */
using Galmeria.CadInterop.CadPalettes;
using Galmeria.Scaffolding;
using System;
using System.Collections.Generic;

namespace Galmeria.CadInterop
{
    internal sealed class CadPaletteSetInternal
        : ICadPaletteSetInternal
    {
        /// <summary>
        /// The fields are set before the guards run, so a null argument throws only after all three
        /// have been assigned.
        /// </summary>
        internal unsafe CadPaletteSetInternal(Native.ICadPaletteSet* cadPaletteSet, Action onDestroy, PaletteSetId paletteSetId)
        {
            m_cadPaletteSet = cadPaletteSet;
            m_onDestroy = onDestroy;
            m_paletteSetId = paletteSetId;
            Guard.ThrowIf.Argument.IsNullPointer(cadPaletteSet, nameof(cadPaletteSet));
            Guard.ThrowIf.Argument.IsNull(onDestroy, nameof(onDestroy));
            Guard.ThrowIf.Argument.IsNull(paletteSetId, nameof(paletteSetId));
        }

        public PaletteSetId Id
        {
            get
            {
                return m_paletteSetId;
            }
        }

        /// <summary>
        /// After the first successful call the pointer is null, so the callback runs at most once.
        /// The callback runs before the pointer is cleared, so if it throws, the pointer stays set
        /// and a later Destroy call runs the callback again.
        /// </summary>
        public unsafe void Destroy()
        {
            if (m_cadPaletteSet != null)
            {
                m_onDestroy();
                m_cadPaletteSet = null;
            }
        }

        private unsafe Native.ICadPaletteSet* m_cadPaletteSet;
        private Action m_onDestroy;
        private PaletteSetId m_paletteSetId;
    }
    internal sealed class CadPaletteSetFactoryInternal
        : Disposable,
        ICadPaletteSetFactory
    {
        internal unsafe CadPaletteSetFactoryInternal(Native.ICadPaletteSetFactory* factory)
        {
            m_factory = factory;
            m_paletteSets = new();
            bool isSuccess = false;
            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(factory, nameof(factory));
                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    Dispose();
                }
            }
        }

        /// <summary>
        /// The values are copied into an array before any of them is disposed. Disposing a set can
        /// then change m_paletteSets without breaking the loop, which a live Dictionary enumeration
        /// would not allow. Null entries are skipped, and clearing m_factory makes a second call do
        /// nothing.
        /// </summary>
        protected sealed override unsafe void FreeUnmanagedResources()
        {
            if (m_factory != null)
            {
                var paletteSets = new CadPaletteSet[m_paletteSets.Count];
                m_paletteSets.Values.CopyTo(paletteSets, 0);
                for (int i = 0; i < paletteSets.Length; i++)
                {
                    var paletteSet = paletteSets[i];
                    paletteSet?.Dispose();
                }
                m_factory = null;
            }
        }

        private unsafe Native.ICadPaletteSetFactory* m_factory;
        /// <summary>
        /// Values may be null; the dispose loop allows for that.
        /// </summary>
        private Dictionary<IntPtr, CadPaletteSet> m_paletteSets;
    }
}
