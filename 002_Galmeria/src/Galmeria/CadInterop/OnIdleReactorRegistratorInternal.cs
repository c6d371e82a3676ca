/*
 * Exposes registration of an idle-time reactor through an internal reactor object that both
 * methods delegate to. InitializeReactor hands the caller's reactor to that object, and
 * ResetReactor forwards the reset to the same object. Both throw once this registrator is
 * disposed.
 */
using Galmeria.CadInterop.Reactors.ApplicationReactors;
using Galmeria.CadInterop.Services;
using Galmeria.Scaffolding;
using System.Runtime.InteropServices;

namespace Galmeria.CadInterop
{
    /// <summary>
    /// <see cref="IOnIdleReactorRegistrator"/> на платформе Common Libary
    /// </summary>
    internal sealed unsafe partial class OnIdleReactorRegistratorInternal : Disposable, IOnIdleReactorRegistrator
    {
        private Native.IOnIdleReactor* m_nativeOnIdleReactor;
        private OnIdleReactorInternal m_onIdleReactorInternal;
        private GCHandle m_handle;


        /// <see cref="IOnIdleReactorRegistrator.InitializeReactor(IOnIdleReactor)"/>
        public void InitializeReactor(IOnIdleReactor onIdleReactor)
        {
            // The disposed check comes before the null check here, so a disposed registrator
            // reports disposal even when the argument is null.
            ThrowIfDisposed();
            Guard.ThrowIf.Argument.IsNull(onIdleReactor, nameof(onIdleReactor));
            m_onIdleReactorInternal.InitializeReactor(onIdleReactor);
        }


        /// <see cref="IOnIdleReactorRegistrator.ResetReactor()"/>
        public void ResetReactor()
        {
            ThrowIfDisposed();
            m_onIdleReactorInternal.ResetReactor();
        }
    }
}
