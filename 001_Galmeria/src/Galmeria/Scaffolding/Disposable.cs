namespace Galmeria.Scaffolding
{
    /// <summary>
    /// Base of the layer's services: Dispose frees managed, then unmanaged resources once; later
    /// calls do nothing, and ThrowIfDisposed refuses work on a disposed instance.
    /// </summary>
    public abstract class Disposable : IDisposable
    {
        private bool m_disposed;

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool disposing)
        {
            if (m_disposed)
                return;

            if (disposing)
                FreeManagedResources();
            FreeUnmanagedResources();
            m_disposed = true;
        }

        protected void ThrowIfDisposed()
        {
            if (m_disposed)
                throw new ObjectDisposedException(GetType().FullName);
        }

        protected virtual void FreeManagedResources()
        {
        }

        protected virtual void FreeUnmanagedResources()
        {
        }
    }
}
