/*
 * Holds the host's native custom-osnap activator pointer behind ICustomOsnapActivator; the
 * constructor rejects a null pointer and then disposes the partly built object before the guard's
 * exception leaves.
 */
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.CustomOsnapMode.Internal
{
    /// <summary>
    /// Внутренняя реализация активатора <see cref="ICustomOsnapActivator"/>.
    /// </summary>
    internal sealed unsafe class CustomOsnapActivatorInternal : Disposable
                                                              , ICustomOsnapActivator
    {
        private Native.ICustomOsnapActivator* m_customOsnapActivator;

        internal CustomOsnapActivatorInternal(Native.ICustomOsnapActivator* customOsnapActivator)
        {
            // Assigned before the guard, so a disposal in the finally block sees the pointer the
            // caller passed.
            m_customOsnapActivator = customOsnapActivator;

            bool isInitialized = false;

            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(customOsnapActivator, nameof(customOsnapActivator));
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
    }
}
