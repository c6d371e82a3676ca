/*
 * Declares the contracts for registering commands and for sending command-line text, and wraps the
 * layer's command-line manager in a disposable public class. That class checks its argument when
 * it is built, refuses calls once disposed, and passes each send straight to the wrapped manager,
 * returning the wrapped manager's task.
 */
using Galmeria.CadInterop.Commands;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.Services
{
    public interface ICadCommandManager
    {
        /// <summary>
        /// Modal and session commands are two overloads, so the one that runs is chosen at compile
        /// time by the argument's static type.
        /// </summary>
        void AddCadCommand(ModalCadCommand command);

        void AddCadCommand(SessionCadCommand command);
    }

    public interface ICadCommandLineManager
    {
        /// <summary>
        /// Has the host execute the string as typed on the command line; answers the host's result.
        /// </summary>
        Task<bool> SendStringToExecuteAsync(string command, bool activate, bool wrapUpInactiveDoc, bool echoString);
    }

    internal interface ICadCommandLineManagerInternal : ICadCommandLineManager
    {
    }

    /// <summary>
    /// The add-in's command line manager over the layer's.
    /// </summary>
    public sealed class CadCommandLineManager : Disposable, ICadCommandLineManager
    {
        private readonly ICadCommandLineManagerInternal m_cadCommandLineManager;

        /// <summary>
        /// The field is assigned before the null check. If the check throws, Dispose(true) runs
        /// both free steps and marks the instance disposed, and the bare throw rethrows the same
        /// ArgumentNullException to the caller.
        /// </summary>
        internal CadCommandLineManager(ICadCommandLineManagerInternal cadCommandLineManager)
        {
            m_cadCommandLineManager = cadCommandLineManager;
            try
            {
                Guard.ThrowIf.Argument.IsNull(cadCommandLineManager, nameof(cadCommandLineManager));
            }
            catch
            {
                Dispose(true);
                throw;
            }
        }

        public Task<bool> SendStringToExecuteAsync(string command, bool activate, bool wrapUpInactiveDoc, bool echoString)
        {
            // Only this wrapper's disposed state is checked here; the class frees nothing of the
            // wrapped manager.
            ThrowIfDisposed();
            return m_cadCommandLineManager.SendStringToExecuteAsync(command, activate, wrapUpInactiveDoc, echoString);
        }
    }
}
