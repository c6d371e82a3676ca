/*
 * Wraps a native window-manager pointer as a disposable ICadWindowManager. The constructor rejects
 * a null pointer and disposes the instance before the exception leaves.
 */
using Galmeria.CadInterop.Services;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{
    internal sealed class CadWindowManagerInternal :
        Disposable,
        ICadWindowManager
    {
        /// <summary>
        /// The pointer is stored before the check, so Dispose sees the field already set even when
        /// the check fails.
        /// </summary>
        internal unsafe CadWindowManagerInternal(Native.ICadWindowManager* cadWindowManager)
        {
            m_cadWindowManager = cadWindowManager;
            bool isSuccess = false;
            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(cadWindowManager, nameof(cadWindowManager));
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

        private unsafe Native.ICadWindowManager* m_cadWindowManager;
    }
}
