/*
 * Exposes the host's main window handle through ICadWindowManager, reading it from the native
 * window manager on each call after a disposed check.
 */
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.Services.Internal
{
    internal sealed unsafe class CadWindowManagerInternal : Disposable, ICadWindowManager
    {
        private Native.ICadWindowManager* m_cadWindowManager;

        internal CadWindowManagerInternal(Native.ICadWindowManager* cadWindowManager)
        {
            m_cadWindowManager = cadWindowManager;

            bool isInitialized = false;

            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(cadWindowManager, nameof(cadWindowManager));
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
        /// The handle of the host's main window.
        /// </summary>
        public nint GetCadWindowHandler()
        {
            ThrowIfDisposed();
            // The native value is returned as is, with no failure check, so a zero handle reaches
            // the caller unchanged.
            return m_cadWindowManager->vtbl->MainWindow(m_cadWindowManager);
        }
    }
}
