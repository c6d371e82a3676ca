using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.Reactors.ApplicationReactors
{
    internal sealed class DocManagerReactorInternal : Disposable
    {
    }

    internal sealed class EditorReactorInternal : Disposable
    {
    }

    internal sealed class QuitReactorInternal : Disposable
    {
    }

    /// <summary>
    /// An add-in's reactor to the host being idle.
    /// </summary>
    public interface IOnIdleReactor
    {
        void OnIdle();
    }

    /// <summary>
    /// Sets the one reactor to the host being idle, and takes it back.
    /// </summary>
    public interface IOnIdleReactorRegistrator
    {
        void InitializeReactor(IOnIdleReactor onIdleReactor);

        void ResetReactor();
    }

    /// <summary>
    /// Keeps the reactor that InitializeReactor set, until ResetReactor; the host holds this object
    /// through the registrator.
    /// </summary>
    internal sealed class OnIdleReactorInternal : Disposable
    {
        private IOnIdleReactor m_onIdleReactor;

        internal void InitializeReactor(IOnIdleReactor onIdleReactor)
        {
            ThrowIfDisposed();
            m_onIdleReactor = onIdleReactor;
        }

        internal void ResetReactor()
        {
            ThrowIfDisposed();
            m_onIdleReactor = null;
        }

        /// <summary>
        /// The host reports idle.
        /// </summary>
        internal void OnIdle()
        {
            m_onIdleReactor?.OnIdle();
        }
    }

    internal interface IDocManagerReactorControllerInternal
    {
    }

    internal interface IDocManagerReactorControllerFactory
    {
        IDocManagerReactorControllerInternal Create();
    }

    internal interface IQuitReactorControllerInternal
    {
    }

    internal interface IQuitReactorControllerFactory
    {
        IQuitReactorControllerInternal Create();
    }
}
