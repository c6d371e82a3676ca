/*
 * Wraps a native custom-osnap activator pointer as a disposable ICustomOsnapActivator. A null
 * pointer makes the constructor dispose the instance and throw.
 */
using Galmeria.CadInterop.CustomOsnapMode;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{
    internal sealed class CustomOsnapActivatorInternal :
        Disposable,
        ICustomOsnapActivator
    {
        /// <summary>
        /// The pointer is assigned before the guard so that Dispose after a failed check runs with
        /// the field in place.
        /// </summary>
        internal unsafe CustomOsnapActivatorInternal(Native.ICustomOsnapActivator* customOsnapActivator)
        {
            m_customOsnapActivator = customOsnapActivator;
            bool isSuccess = false;
            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(customOsnapActivator, nameof(customOsnapActivator));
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

        private unsafe Native.ICustomOsnapActivator* m_customOsnapActivator;
    }
}
