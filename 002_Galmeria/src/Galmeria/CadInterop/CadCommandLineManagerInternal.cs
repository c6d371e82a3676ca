/*
 * Runs a command string through the host's document manager on the dispatcher and reports the
 * host's boolean answer as a task. The constructor keeps the native document manager and the
 * dispatcher. Each call builds a helper that holds the pointer and the call's arguments, queues
 * the helper's Invoke on the dispatcher, and reads the helper's result once that work completes.
 */
using Galmeria.CadInterop.Services;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{

    internal sealed unsafe class CadCommandLineManagerInternal : Disposable, ICadCommandLineManagerInternal
    {
        private Native.IDocManager* m_nativeDocManager;
        private IGalmeriaDispatcher m_dispatcher;


        internal CadCommandLineManagerInternal(Native.IDocManager* nativeDocManager,
            IGalmeriaDispatcher dispatcher)
        {
            m_nativeDocManager = nativeDocManager;
            m_dispatcher = dispatcher;

            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(nativeDocManager, nameof(nativeDocManager));
                Guard.ThrowIf.Argument.IsNull(dispatcher, nameof(dispatcher));
            }
            catch
            {
                Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Posts the string to the dispatcher, which has the host execute it; answers the host's result.
        /// </summary>
        public Task<bool> SendStringToExecuteAsync(string command, bool activate, bool wrapUpInactiveDoc, bool echoString)
        {
            ThrowIfDisposed();

            var helper = new global::SendStringToExecuteDelegateHelper(m_nativeDocManager, command, activate, wrapUpInactiveDoc, echoString);
            return m_dispatcher.InvokeAsync(helper.Invoke).ContinueWith(invoked =>
            {
                // GetResult rethrows a failure from the dispatched Invoke as the original
                // exception, not wrapped in an AggregateException, before the helper's result is
                // read.
                invoked.GetAwaiter().GetResult();
                return helper.GetResult();
            }, TaskContinuationOptions.ExecuteSynchronously);
        }
    }
}
