/*
 * Registers and unregisters input context reactors and input point monitors by forwarding each
 * call to one of two managed internal objects. Every public method first throws if the manager is
 * disposed, then rejects a null argument, and only then forwards. A disposed manager or a null
 * argument therefore never reaches the internal objects.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Reactors.InputContextReactors;
using Galmeria.CadInterop.Reactors.InputPointMonitoring;
using Galmeria.Scaffolding;


namespace Galmeria.CadInterop
{
    internal sealed unsafe class InputPointManager : Disposable, IInputPointManager
    {
        /// <summary>
        /// Each managed internal object has a matching native-side pointer beside it. The add and
        /// remove methods shown use only the managed one.
        /// </summary>
        private Galmeria.CadInterop.Reactors.InputContextReactors.InputContextReactorInternal m_managedInputContextReactor;
        private InputContextReactor* m_cliInputContextReactor;

        private Galmeria.CadInterop.Reactors.InputPointMonitoring.InputPointMonitorInternal m_managedInputPointMonitor;
        private InputPointMonitor* m_cliInputPointMonitor;

        public void AddInputContextReactor(IInputContextReactor reactor)
        {
            ThrowIfDisposed();
            Guard.ThrowIf.Argument.IsNull(reactor, nameof(reactor));
            m_managedInputContextReactor.AddInputContextReactor(reactor);
        }

        /// <summary>
        /// Removal makes the same checks in the same order as adding. The internal object decides
        /// what happens to a reactor that was never added.
        /// </summary>
        public void RemoveInputContextReactor(IInputContextReactor reactor)
        {
            ThrowIfDisposed();
            Guard.ThrowIf.Argument.IsNull(reactor, nameof(reactor));
            m_managedInputContextReactor.RemoveInputContextReactor(reactor);
        }

        public void AddInputPointMonitor(IInputPointMonitor inputPointMonitor)
        {
            ThrowIfDisposed();
            Guard.ThrowIf.Argument.IsNull(inputPointMonitor, nameof(inputPointMonitor));
            m_managedInputPointMonitor.AddInputPointMonitor(inputPointMonitor);
        }

        public void RemoveInputPointMonitor(IInputPointMonitor inputPointMonitor)
        {
            ThrowIfDisposed();
            Guard.ThrowIf.Argument.IsNull(inputPointMonitor, nameof(inputPointMonitor));
            m_managedInputPointMonitor.RemoveInputPointMonitor(inputPointMonitor);
        }
    }
}
