using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{
    /// <summary>
    /// Keeps the host's descriptor of each managed class registered with it.
    /// </summary>
    internal sealed class CadObjectDescriptorKeeper : Disposable
    {
        private readonly Dictionary<Type, Native.CadObjectDescriptor> m_descriptors = new Dictionary<Type, Native.CadObjectDescriptor>();

        internal void Keep(Type type, Native.CadObjectDescriptor descriptor)
        {
            ThrowIfDisposed();
            m_descriptors[type] = descriptor;
        }

        /// <summary>
        /// Throws KeyNotFoundException for a class that was not registered.
        /// </summary>
        internal Native.CadObjectDescriptor Get(Type type)
        {
            ThrowIfDisposed();
            return m_descriptors[type];
        }
    }
}
