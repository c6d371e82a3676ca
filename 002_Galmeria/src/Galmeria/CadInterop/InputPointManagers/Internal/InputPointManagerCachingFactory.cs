using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.InputPointManagers.Internal
{
    /// <summary>
    /// Caching factory over the given point-manager factory, which must be non-null.
    /// </summary>
    internal sealed class InputPointManagerCachingFactory : Disposable
                                                          , IInputPointManagerCachingFactory
    {
        #region Private fields

        private IInputPointManagerFactory m_inputPointManagerFactory;

        /// <summary>
        /// Конструктор
        /// </summary>
        internal InputPointManagerCachingFactory(IInputPointManagerFactory inputPointManagerFactory)
        {
            m_inputPointManagerFactory = inputPointManagerFactory;

            // Stays false if the guard throws; the finally block then disposes the partly built
            // instance.
            bool isInitialized = false;

            try
            {
                Guard.ThrowIf.Argument.IsNull(inputPointManagerFactory, nameof(inputPointManagerFactory));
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

        #endregion
    }
}
