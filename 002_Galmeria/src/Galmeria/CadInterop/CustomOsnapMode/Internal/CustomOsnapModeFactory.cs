/*
 * Thin wrapper over the host's native osnap-mode factory. Create combines a native glyph pointer
 * and a native osnap-info pointer, the kinds that GiGlyphFactory and CustomOsnapInfoFactory
 * return, into a new native ICustomOsnapMode. A null factory pointer makes the constructor dispose
 * the object and throw.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.CustomOsnapMode.Internal
{
    internal sealed unsafe class CustomOsnapModeFactory : Disposable
    {
        private Native.ICustomOsnapModeFactory* m_customOsnapModeFactory;

        internal CustomOsnapModeFactory(Native.ICustomOsnapModeFactory* customOsnapModeFactory)
        {
            m_customOsnapModeFactory = customOsnapModeFactory;

            bool isInitialized = false;

            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(customOsnapModeFactory, nameof(customOsnapModeFactory));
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

        internal Native.ICustomOsnapMode* Create(Native.IGiGlyph* glyph, Native.ICustomOsnapInfo* customOsnapInfo)
        {
            ThrowIfDisposed();

            Native.ICustomOsnapMode* customOsnapMode = null;
            // Both input pointers go to the host unchecked; a failing result throws, otherwise the
            // pointer the host wrote is returned.
            Throw.IfFail(m_customOsnapModeFactory->vtbl->Create(m_customOsnapModeFactory, glyph, customOsnapInfo, &customOsnapMode));
            return customOsnapMode;
        }
    }
}
