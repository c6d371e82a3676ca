/*
 * Registers input-context reactors and input-point monitors, and sets or clears an input-point
 * filter, through IInputPointManager. Every public method first throws if the manager has been
 * disposed. All but RemoveInputPointFilter then reject a null argument. Only after these checks is
 * the call forwarded to the matching managed wrapper field. Each wrapper sits beside a native
 * pointer for the same role, and each pointer starts as null.
 */
using Galmeria.Scaffolding;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Reactors.InputContextReactors;
using Galmeria.CadInterop.Reactors.InputPointFiltering;
using Galmeria.CadInterop.Reactors.InputPointMonitoring;

namespace Galmeria.CadInterop
{
    internal sealed unsafe partial class InputPointManager : Disposable, IInputPointManager
    {
        #region Fields

        private InputContextReactorInternal m_managedInputContextReactor;
        /// <summary>
        /// Raw unmanaged pointer, so the garbage collector does not track what it points to; it
        /// starts null until assigned.
        /// </summary>
        private InputContextReactor* m_cliInputContextReactor = null;

        private InputPointMonitorInternal m_managedInputPointMonitor;
        private InputPointMonitor* m_cliInputPointMonitor = null;

        private InputPointFilterInternal m_managedInputPointFilter;
        private InputPointFilter* m_cliInputPointFilter = null;

        #endregion

        #region IInputPointManager 成员

        #region IInputContextReactor

        public void AddInputContextReactor(IInputContextReactor reactor)
        {
            // The disposal check runs before the null check, so a disposed manager reports
            // disposal even when it is passed null.
            ThrowIfDisposed();
            Guard.ThrowIf.Argument.IsNull(reactor, nameof(reactor));

            m_managedInputContextReactor.AddInputContextReactor(reactor);
        }

        public void RemoveInputContextReactor(IInputContextReactor reactor)
        {
            ThrowIfDisposed();
            Guard.ThrowIf.Argument.IsNull(reactor, nameof(reactor));

            m_managedInputContextReactor.RemoveInputContextReactor(reactor);
        }

        #endregion

        #region IInputPointMonitor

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

        #endregion

        #region IInputPointFilter

        /// <summary>
        /// Unlike the add/remove pairs, this takes a single filter, and its counterpart
        /// RemoveInputPointFilter takes no argument.
        /// </summary>
        public void SetInputPointFilter(IInputPointFilter inputPointfilter)
        {
            ThrowIfDisposed();
            Guard.ThrowIf.Argument.IsNull(inputPointfilter, nameof(inputPointfilter));

            m_managedInputPointFilter.SetInputPointFilter(inputPointfilter);
        }

        public void RemoveInputPointFilter()
        {
            // With no argument to validate, the disposal check is the only guard before
            // forwarding.
            ThrowIfDisposed();

            m_managedInputPointFilter.RemoveInputPointFilter();
        }

        #endregion

        #endregion
    }
}
