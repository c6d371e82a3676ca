using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Reactors.ApplicationReactors;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{
    /// <summary>
    /// The host's managed side's dispatcher, handed to the layer at start.
    /// </summary>
    public interface IGalmeriaDispatcher
    {
        Task InvokeAsync(Action action);
    }

    public delegate void ApplicationContextDelegate(ApplicationState state);

    /// <summary>
    /// What work queued for the application context gets: a cookie for its document, or null.
    /// </summary>
    public sealed class ApplicationState
    {
        public ApplicationState(CadDocumentCookie documentCookie)
        {
            DocumentCookie = documentCookie;
        }

        public CadDocumentCookie DocumentCookie { get; }
    }

    /// <summary>
    /// The document a command or queued work runs in.
    /// </summary>
    public sealed class CadDocumentCookie
    {
        public CadDocumentCookie(ICadDocument document, bool isLocked)
        {
            Document = document;
            IsLocked = isLocked;
        }

        public ICadDocument Document { get; }

        public bool IsLocked { get; }
    }
}

namespace Galmeria.CadInterop.Context
{
    /// <summary>
    /// Queues work for the application context and runs it while queue pumping runs.
    /// </summary>
    public abstract class CadContextExecutor : Disposable
    {
        private readonly Queue<ApplicationDelegateHelper> m_queue = new Queue<ApplicationDelegateHelper>();
        private bool m_isPumping;

        public void ExecuteInApplicationContext(ApplicationContextDelegate applicationDelegate, ICadDocument document)
        {
            ThrowIfDisposed();
            Guard.ThrowIf.Argument.IsNull(applicationDelegate, nameof(applicationDelegate));

            m_queue.Enqueue(new ApplicationDelegateHelper(applicationDelegate, document));
            if (m_isPumping)
                RequestPump();
        }

        internal void RunQueuePumping()
        {
            ThrowIfDisposed();
            m_isPumping = true;
            RequestPump();
        }

        internal void StopQueuePumping()
        {
            m_isPumping = false;
        }

        /// <summary>
        /// Asks for <see cref="Pump"/> to run when the host can take the work.
        /// </summary>
        private protected abstract void RequestPump();

        private protected void Pump()
        {
            while (m_isPumping && m_queue.Count > 0)
                m_queue.Dequeue().Invoke();
        }
    }

    /// <summary>
    /// Pumps the queue through the host's dispatcher; the holder hands it to the add-in.
    /// </summary>
    internal sealed class DispatcherCadContextExecutor : CadContextExecutor
    {
        private readonly IGalmeriaDispatcher m_dispatcher;

        internal DispatcherCadContextExecutor(IGalmeriaDispatcher dispatcher)
        {
            m_dispatcher = dispatcher;
            try
            {
                Guard.ThrowIf.Argument.IsNull(dispatcher, nameof(dispatcher));
            }
            catch
            {
                Dispose(true);
                throw;
            }
        }

        private protected override void RequestPump()
        {
            m_dispatcher.InvokeAsync(Pump);
        }
    }

    /// <summary>
    /// Pumps the queue when the host reports idle: it is the on-idle reactor of the registrator
    /// until another reactor is set there.
    /// </summary>
    internal sealed class OnIdleCadContextExecutor : CadContextExecutor, IOnIdleReactor
    {
        internal OnIdleCadContextExecutor(IOnIdleReactorRegistrator onIdleReactorRegistrator)
        {
            try
            {
                Guard.ThrowIf.Argument.IsNull(onIdleReactorRegistrator, nameof(onIdleReactorRegistrator));
                onIdleReactorRegistrator.InitializeReactor(this);
            }
            catch
            {
                Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Nothing to ask for: the host's next idle report pumps.
        /// </summary>
        private protected override void RequestPump()
        {
        }

        public void OnIdle()
        {
            Pump();
        }
    }
}
