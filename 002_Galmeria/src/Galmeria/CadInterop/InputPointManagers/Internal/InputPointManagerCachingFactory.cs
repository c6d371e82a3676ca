/*
 * Caches one IInputPointManager per native input point manager address. Get looks the address up
 * and, on a miss, asks the wrapped IInputPointManagerFactory to create a manager and stores it, so
 * later calls with the same pointer get the same instance. Disposing the cache disposes every
 * cached manager.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.InputPointManagers.Internal
{
    internal sealed class InputPointManagerCachingFactory : Disposable
                                                          , IInputPointManagerCachingFactory
    {
        #region Private fields

        private IInputPointManagerFactory m_inputPointManagerFactory;
        /// <summary>
        /// Keyed by the native pointer cast to nint; this class never removes entries, so a manager
        /// stays cached until the cache is disposed.
        /// </summary>
        private readonly Dictionary<nint, IInputPointManager> m_inputPointManagers = new Dictionary<nint, IInputPointManager>();

        /// <summary>
        /// Конструктор
        /// </summary>
        internal InputPointManagerCachingFactory(IInputPointManagerFactory inputPointManagerFactory)
        {
            m_inputPointManagerFactory = inputPointManagerFactory;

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

        /// <summary>
        /// One manager per native input point manager: the first call creates it, later calls find it.
        /// </summary>
        public unsafe IInputPointManager Get(Native.IInputPointManager* manager)
        {
            ThrowIfDisposed();

            // Example: calling Get(p) twice calls Create once; the second call finds (nint)p and
            // returns the stored instance.
            if (!m_inputPointManagers.TryGetValue((nint)manager, out var inputPointManager))
            {
                inputPointManager = m_inputPointManagerFactory.Create(manager);
                m_inputPointManagers.Add((nint)manager, inputPointManager);
            }
            return inputPointManager;
        }

        protected override void FreeManagedResources()
        {
            // Each cached manager is cast to IDisposable and disposed; a manager that does not
            // implement it makes the cast throw InvalidCastException, which ends the loop.
            foreach (var inputPointManager in m_inputPointManagers.Values)
                ((IDisposable)inputPointManager).Dispose();
        }
    }
}
