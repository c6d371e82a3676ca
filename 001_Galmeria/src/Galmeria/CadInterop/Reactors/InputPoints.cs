using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.Reactors.InputContextReactors
{
    /// <summary>
    /// An add-in's reactor to the input context of a document.
    /// </summary>
    public interface IInputContextReactor
    {
    }

    /// <summary>
    /// Keeps the add-in's input context reactors of one document; the document's native input
    /// context reactor holds it.
    /// </summary>
    internal sealed class InputContextReactorInternal : Disposable
    {
        private readonly List<IInputContextReactor> m_reactors = new List<IInputContextReactor>();

        internal void AddInputContextReactor(IInputContextReactor reactor)
        {
            ThrowIfDisposed();
            m_reactors.Add(reactor);
        }

        internal void RemoveInputContextReactor(IInputContextReactor reactor)
        {
            ThrowIfDisposed();
            m_reactors.Remove(reactor);
        }
    }
}

namespace Galmeria.CadInterop.Reactors.InputPointMonitoring
{
    /// <summary>
    /// An add-in's monitor of the points input in a document.
    /// </summary>
    public interface IInputPointMonitor
    {
    }

    /// <summary>
    /// Keeps the add-in's input point monitors of one document; the document's native monitor holds
    /// it.
    /// </summary>
    internal sealed class InputPointMonitorInternal : Disposable
    {
        private readonly List<IInputPointMonitor> m_monitors = new List<IInputPointMonitor>();

        internal void AddInputPointMonitor(IInputPointMonitor monitor)
        {
            ThrowIfDisposed();
            m_monitors.Add(monitor);
        }

        internal void RemoveInputPointMonitor(IInputPointMonitor monitor)
        {
            ThrowIfDisposed();
            m_monitors.Remove(monitor);
        }
    }
}

namespace Galmeria.CadInterop.Reactors.InputPointFiltering
{
    /// <summary>
    /// An add-in's filter of the points input in a document.
    /// </summary>
    public interface IInputPointFilter
    {
    }

    /// <summary>
    /// Keeps the one input point filter of a document; the document's native filter holds it.
    /// </summary>
    internal sealed class InputPointFilterInternal : Disposable
    {
        private IInputPointFilter m_filter;

        internal void SetInputPointFilter(IInputPointFilter filter)
        {
            ThrowIfDisposed();
            m_filter = filter;
        }

        internal void RemoveInputPointFilter()
        {
            ThrowIfDisposed();
            m_filter = null;
        }
    }
}
