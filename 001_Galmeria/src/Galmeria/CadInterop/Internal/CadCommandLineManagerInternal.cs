/*
 * Wraps a native document-manager pointer and a dispatcher behind the command-line manager service
 * interface. Both are stored first and then validated. If either is null, the half-built object is
 * disposed before the exception is rethrown, so the caller never receives an instance.
 */
using static Galmeria.CLI.NativeImp.windows_x64;

namespace Galmeria.CadInterop.Internal
{
    internal sealed unsafe class CadCommandLineManagerInternal : Galmeria.Scaffolding.Disposable, Services.ICadCommandLineManager
    {
        #region Constructor

        internal CadCommandLineManagerInternal(Native.IDocManager* nativeDocManager, IGalmeriaDispatcher dispatcher)
        {
            this.m_nativeDocManager = nativeDocManager;
            this.m_dispatcher = dispatcher;
            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(nativeDocManager, nameof(nativeDocManager));
                Guard.ThrowIf.Argument.IsNull(dispatcher, nameof(dispatcher));
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        #endregion

        #region Fields

        private Native.IDocManager* m_nativeDocManager;

        private IGalmeriaDispatcher m_dispatcher;

        #endregion
    }
}
