/*
 * Thin managed handle on the host's native osnap-info factory. Create checks that the wrapper is
 * not disposed, has the native factory write a new ICustomOsnapInfo pointer and returns that raw
 * pointer; CustomOsnapModeFactory.Create takes a pointer of this type. The constructor validates
 * all three dependencies and disposes itself if any is missing.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.Common.Logging;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.CustomOsnapMode.Internal
{
    internal sealed unsafe class CustomOsnapInfoFactory : Disposable
    {
        private Native.ICustomOsnapInfoFactory* m_customOsnapInfoFactory;

        private CadEnvironmentInternalProvider m_environmentProvider;

        private ILogger m_logger;

        internal CustomOsnapInfoFactory(Native.ICustomOsnapInfoFactory* customOsnapInfoFactory
                                      , CadEnvironmentInternalProvider environmentProvider
                                      , ILogger logger)
        {
            m_customOsnapInfoFactory = customOsnapInfoFactory;
            m_environmentProvider = environmentProvider;
            m_logger = logger;

            // Stays false if any guard throws, which makes the finally block dispose the object
            // while the exception continues to the caller.
            bool isInitialized = false;

            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(customOsnapInfoFactory, nameof(customOsnapInfoFactory));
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

        internal Native.ICustomOsnapInfo* Create()
        {
            ThrowIfDisposed();

            Native.ICustomOsnapInfo* customOsnapInfo = null;
            // A failing native result throws before anything is returned; on success the raw
            // pointer goes back to the caller and no wrapper here holds it.
            Throw.IfFail(m_customOsnapInfoFactory->vtbl->Create(m_customOsnapInfoFactory, &customOsnapInfo));
            return customOsnapInfo;
        }
    }
}
