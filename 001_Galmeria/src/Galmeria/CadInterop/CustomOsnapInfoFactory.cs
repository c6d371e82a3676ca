/*
 * Three disposable wrappers around native factory pointers used by the custom object-snap code.
 * The info factory and the glyph factory also keep an environment provider and a logger; the mode
 * factory keeps only its pointer. Each constructor stores its arguments, checks them, and calls
 * Dispose before the exception leaves if a check fails. CustomOsnapManagerInternal receives one
 * instance of each type in its constructor.
 */
using Galmeria.Common.Logging;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{
    internal sealed class CustomOsnapInfoFactory :
        Disposable
    {
        /// <summary>
        /// The native pointer is checked first, then the environment provider, then the logger. A
        /// call with several bad arguments therefore reports the pointer.
        /// </summary>
        internal unsafe CustomOsnapInfoFactory(Native.ICustomOsnapInfoFactory* customOsnapInfoFactory, CadEnvironmentInternalProvider environmentProvider, ILogger logger)
        {
            m_customOsnapInfoFactory = customOsnapInfoFactory;
            m_environmentProvider = environmentProvider;
            m_logger = logger;
            bool isSuccess = false;
            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(customOsnapInfoFactory, nameof(customOsnapInfoFactory));
                Guard.ThrowIf.Argument.IsNull(environmentProvider, nameof(environmentProvider));
                Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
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

        private unsafe Native.ICustomOsnapInfoFactory* m_customOsnapInfoFactory;
        private CadEnvironmentInternalProvider m_environmentProvider;
        private ILogger m_logger;
    }

    /// <summary>
    /// Same construction rules as CustomOsnapInfoFactory, but over a native glyph-factory pointer.
    /// It checks in the same order: pointer, environment provider, logger.
    /// </summary>
    internal sealed class GiGlyphFactory :
        Disposable
    {
        internal unsafe GiGlyphFactory(Native.IGiGlyphFactory* glyphFactory, CadEnvironmentInternalProvider environmentProvider, ILogger logger)
        {
            m_glyphFactory = glyphFactory;
            m_environmentProvider = environmentProvider;
            m_logger = logger;
            bool isSuccess = false;
            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(glyphFactory, nameof(glyphFactory));
                Guard.ThrowIf.Argument.IsNull(environmentProvider, nameof(environmentProvider));
                Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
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

        private unsafe Native.IGiGlyphFactory* m_glyphFactory;
        private CadEnvironmentInternalProvider m_environmentProvider;
        private ILogger m_logger;
    }

    /// <summary>
    /// Needs only the native mode-factory pointer. A null pointer disposes the instance and throws.
    /// </summary>
    internal sealed class CustomOsnapModeFactory :
        Disposable
    {
        internal unsafe CustomOsnapModeFactory(Native.ICustomOsnapModeFactory* customOsnapModeFactory)
        {
            m_customOsnapModeFactory = customOsnapModeFactory;
            bool isSuccess = false;
            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(customOsnapModeFactory, nameof(customOsnapModeFactory));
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

        private unsafe Native.ICustomOsnapModeFactory* m_customOsnapModeFactory;
    }
}
