/*
 * Wraps an IInputPointManagerFactory as a disposable caching factory. The constructor requires a
 * non-null factory and disposes the instance if it is missing.
 */
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{
    internal sealed class InputPointManagerCachingFactory :
        Disposable,
        IInputPointManagerCachingFactory
    {
        /// <summary>
        /// The factory is stored before the check, so a failed check runs Dispose with the field
        /// already assigned.
        /// </summary>
        internal InputPointManagerCachingFactory(IInputPointManagerFactory inputPointManagerFactory)
        {
            m_inputPointManagerFactory = inputPointManagerFactory;
            bool isSuccess = false;
            try
            {
                Guard.ThrowIf.Argument.IsNull(inputPointManagerFactory, nameof(inputPointManagerFactory));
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

        private IInputPointManagerFactory m_inputPointManagerFactory;
    }
}
