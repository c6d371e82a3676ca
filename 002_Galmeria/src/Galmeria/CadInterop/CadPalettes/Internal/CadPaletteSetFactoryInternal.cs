/*
 * Wraps the host's native palette-set factory and tracks the sets it makes. Create asks the native
 * factory for a set, wraps the pointer in CadPaletteSetInternal and then CadPaletteSet, and
 * records the wrapper in m_paletteSets under the native address. Each set's destroy callback comes
 * from a PaletteSetDeleteHelper that is given the native factory and that same dictionary. Freeing
 * the factory disposes each recorded set before it drops the native pointer.
 */
using System;
using System.Collections.Generic;
using Galmeria.CadInterop;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.CadPalettes.Internal
{
    /// <summary>
    /// Внутренняя реализация интерфейса <see cref="ICadPaletteSetFactory"/>.
    /// </summary>
    internal sealed unsafe class CadPaletteSetFactoryInternal : Disposable, ICadPaletteSetFactory
    {
        private Native.ICadPaletteSetFactory* m_factory;

        /// <summary>
        /// Keyed by the native set's address cast to nint, which is also the value wrapped in that
        /// set's PaletteSetId.
        /// </summary>
        private Dictionary<nint, CadPaletteSet> m_paletteSets = new Dictionary<nint, CadPaletteSet>();

        internal CadPaletteSetFactoryInternal(Native.ICadPaletteSetFactory* factory)
        {
            // Set before the guard, so a disposal from the finally block sees the pointer as
            // passed; with null, FreeUnmanagedResources finds m_factory null and does nothing.
            m_factory = factory;

            bool isInitialized = false;

            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(factory, nameof(factory));
                isInitialized = true;
            }
            finally
            {
                if (!isInitialized)
                {
                    Dispose(true);
                }
            }
        }

        /// <summary>
        /// Has the host create a palette set and keeps it until it is destroyed.
        /// </summary>
        public CadPaletteSet Create()
        {
            ThrowIfDisposed();

            Native.ICadPaletteSet* paletteSet = null;
            // The native call writes the new set's pointer into paletteSet; a failing result
            // throws here, before any wrapper or dictionary entry exists.
            Throw.IfFail(m_factory->vtbl->Create(m_factory, &paletteSet));

            var deleteHelper = new PaletteSetDeleteHelper(paletteSet, m_factory, m_paletteSets);
            var cadPaletteSet = new CadPaletteSet(new CadPaletteSetInternal(paletteSet, deleteHelper.Delete, new PaletteSetId((nint)paletteSet)));
            // Dictionary.Add throws on a key that is already present, so two live sets cannot
            // share a native address.
            m_paletteSets.Add((nint)paletteSet, cadPaletteSet);
            return cadPaletteSet;
        }

        protected sealed override void FreeUnmanagedResources()
        {
            if (m_factory != null)
            {
                // Disposal works on a copy of the values, so the loop does not enumerate
                // m_paletteSets itself and is not disturbed if disposing a set changes that
                // dictionary.
                var items = new CadPaletteSet[m_paletteSets.Count];

                m_paletteSets.Values.CopyTo(items, 0);

                for (int i = 0; i < items.Length; i++)
                {
                    CadPaletteSet obj = items[i];

                    if (obj is not null)
                    {
                        obj.Dispose();
                    }
                }

                // Cleared last, so a later call finds null and skips the loop.
                m_factory = null;
            }
        }
    }
}
