/*
 * Thin wrapper over the host's native glyph factory. Create refuses to run after disposal, has the
 * native factory write a new IGiGlyph pointer and returns it raw; CustomOsnapModeFactory.Create
 * expects a pointer of this type as its glyph. The constructor requires a non-null factory,
 * environment provider and logger, and disposes itself when any check fails.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.Common.Logging;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.CustomOsnapMode.Internal
{
    internal sealed unsafe class GiGlyphFactory : Disposable
    {
        private Native.IGiGlyphFactory* m_glyphFactory;

        private CadEnvironmentInternalProvider m_environmentProvider;

        private ILogger m_logger;

        internal GiGlyphFactory(Native.IGiGlyphFactory* glyphFactory
                              , CadEnvironmentInternalProvider environmentProvider
                              , ILogger logger)
        {
            // All fields are assigned before the guards, so a disposal from the finally block sees
            // every value the caller passed.
            m_glyphFactory = glyphFactory;
            m_environmentProvider = environmentProvider;
            m_logger = logger;

            bool isInitialized = false;

            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(glyphFactory, nameof(glyphFactory));
                Guard.ThrowIf.Argument.IsNull(environmentProvider, nameof(environmentProvider));
                Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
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

        internal Native.IGiGlyph* Create()
        {
            ThrowIfDisposed();

            Native.IGiGlyph* glyph = null;
            // A failing native result throws here, so the variable's initial null is not handed
            // back for that failure.
            Throw.IfFail(m_glyphFactory->vtbl->Create(m_glyphFactory, &glyph));
            return glyph;
        }
    }
}
