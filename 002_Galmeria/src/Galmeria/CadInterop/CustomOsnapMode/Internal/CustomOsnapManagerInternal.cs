/*
 * Managed side of the host's custom object-snap manager. It keeps the native factories for glyphs,
 * osnap infos and osnap modes, and a map from each public ICustomOsnapMode to its
 * CustomOsnapModeInternal. RemoveCustomOsnapMode takes one mode out of that map and then removes
 * it through RemoveCustomOsnapModeInternal. Freeing the manager runs that same removal for every
 * mode still in the map.
 */
using System.Collections.Generic;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.CustomOsnapMode.Internal
{
    /// <summary>
    /// Внутренняя реализация менеджера пользовательских объектных привязок <see cref="ICustomOsnapManager"/>
    /// </summary>
    internal sealed unsafe partial class CustomOsnapManagerInternal : Disposable
                                                            , ICustomOsnapManager
    {
        private Native.ICustomOsnapManager* m_customOsnapManager;

        private GiGlyphFactory m_giGlyphFactory;

        private CustomOsnapInfoFactory m_customOsnapInfoFactory;

        private CustomOsnapModeFactory m_customOsnapModeFactory;

        /// <summary>
        /// Maps the caller-facing mode object to the internal wrapper that
        /// RemoveCustomOsnapModeInternal works on; a mode is found only by the key it was stored
        /// under.
        /// </summary>
        private Dictionary<ICustomOsnapMode, CustomOsnapModeInternal> m_osnapModes;

        internal CustomOsnapManagerInternal(Native.ICustomOsnapManager* customOsnapManager
                                          , GiGlyphFactory giGlyphFactory
                                          , CustomOsnapInfoFactory customOsnapInfoFactory
                                          , CustomOsnapModeFactory customOsnapModeFactory)
        {
            m_customOsnapManager = customOsnapManager;
            m_giGlyphFactory = giGlyphFactory;
            m_customOsnapInfoFactory = customOsnapInfoFactory;
            m_customOsnapModeFactory = customOsnapModeFactory;
            m_osnapModes = new Dictionary<ICustomOsnapMode, CustomOsnapModeInternal>();

            bool isInitialized = false;

            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(customOsnapManager, nameof(customOsnapManager));
                Guard.ThrowIf.Argument.IsNull(giGlyphFactory, nameof(giGlyphFactory));
                Guard.ThrowIf.Argument.IsNull(customOsnapInfoFactory, nameof(customOsnapInfoFactory));
                Guard.ThrowIf.Argument.IsNull(customOsnapModeFactory, nameof(customOsnapModeFactory));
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

        public void RemoveCustomOsnapMode(ICustomOsnapMode customOsnapMode)
        {
            // The null check comes before the disposed check, so a null argument reports the
            // argument error even on a disposed manager.
            Guard.ThrowIf.Argument.IsNull(customOsnapMode, nameof(customOsnapMode));

            ThrowIfDisposed();

            // The dictionary indexer throws for a mode that is not a key, leaving the map
            // untouched.
            CustomOsnapModeInternal osnapModeInternal = m_osnapModes[customOsnapMode];
            // The entry is removed before the internal removal runs, so if that call throws, the
            // mode is already gone from the map.
            m_osnapModes.Remove(customOsnapMode);
            RemoveCustomOsnapModeInternal(osnapModeInternal);
        }

        protected override sealed void FreeUnmanagedResources()
        {
            foreach (CustomOsnapModeInternal osnapMode in m_osnapModes.Values)
            {
                // Each mode is removed inside its own try block, so an
                // Exceptions.KeyNotFoundException from one mode is swallowed and the loop goes on
                // to the next; any other exception ends the loop.
                try
                {
                    RemoveCustomOsnapModeInternal(osnapMode);
                }
                catch (Exceptions.KeyNotFoundException)
                {
                }
            }
        }
    }
}
