/*
 * Tracks custom object-snap modes against a native osnap manager by mapping each public
 * ICustomOsnapMode to its internal counterpart in m_osnapModes. The class is built from the three
 * factories in CustomOsnapInfoFactory.cs. Removing a mode drops it from the map and then calls
 * RemoveCustomOsnapModeInternal on the internal object. Freeing unmanaged resources calls the same
 * method for every mode still in the map.
 */
using Galmeria.CadInterop.CustomOsnapMode;
using Galmeria.CadInterop.Exceptions;
using Galmeria.Scaffolding;
using System.Collections.Generic;

namespace Galmeria.CadInterop
{
    internal sealed partial class CustomOsnapManagerInternal :
        Disposable,
        ICustomOsnapManager
    {
        internal unsafe CustomOsnapManagerInternal(Native.ICustomOsnapManager* customOsnapManager, GiGlyphFactory giGlyphFactory, CustomOsnapInfoFactory customOsnapInfoFactory, CustomOsnapModeFactory customOsnapModeFactory)
        {
            m_customOsnapManager = customOsnapManager;
            m_giGlyphFactory = giGlyphFactory;
            m_customOsnapInfoFactory = customOsnapInfoFactory;
            m_customOsnapModeFactory = customOsnapModeFactory;
            m_osnapModes = new();
            bool isSuccess = false;
            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(customOsnapManager, nameof(customOsnapManager));
                Guard.ThrowIf.Argument.IsNull(giGlyphFactory, nameof(giGlyphFactory));
                Guard.ThrowIf.Argument.IsNull(customOsnapInfoFactory, nameof(customOsnapInfoFactory));
                Guard.ThrowIf.Argument.IsNull(customOsnapModeFactory, nameof(customOsnapModeFactory));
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
        /// The dictionary lookup throws if the mode was never added or has already been removed,
        /// and nothing changes in that case. The map entry is removed before the internal removal
        /// runs. If RemoveCustomOsnapModeInternal then throws, the mode is no longer tracked and
        /// disposal will not try it again.
        /// </summary>
        public void RemoveCustomOsnapMode(ICustomOsnapMode customOsnapMode)
        {
            Guard.ThrowIf.Argument.IsNull(customOsnapMode, nameof(customOsnapMode));
            ThrowIfDisposed();
            var osnapModeInternal = m_osnapModes[customOsnapMode];
            m_osnapModes.Remove(customOsnapMode);
            RemoveCustomOsnapModeInternal(osnapModeInternal);
        }

        /// <summary>
        /// Only Exceptions.KeyNotFoundException is caught, so a missing mode does not stop the
        /// remaining removals. Any other exception ends the loop and propagates.
        /// </summary>
        protected sealed override void FreeUnmanagedResources()
        {
            foreach (var osnapModeInternal in m_osnapModes.Values)
            {
                try
                {
                    RemoveCustomOsnapModeInternal(osnapModeInternal);
                }
                catch (Exceptions.KeyNotFoundException)
                {
                }
            }
        }

        private unsafe Native.ICustomOsnapManager* m_customOsnapManager;
        private GiGlyphFactory m_giGlyphFactory;
        private CustomOsnapInfoFactory m_customOsnapInfoFactory;
        private CustomOsnapModeFactory m_customOsnapModeFactory;
        /// <summary>
        /// The keys are the objects callers pass to RemoveCustomOsnapMode. The values are the
        /// internal objects used for the actual removal.
        /// </summary>
        private Dictionary<ICustomOsnapMode, CustomOsnapModeInternal> m_osnapModes;
    }
}
