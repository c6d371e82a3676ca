/*
 * Puts the native environment variables manager behind the managed interface. The pointer must be
 * non-null; otherwise the new object disposes itself and the argument exception propagates.
 */
using Galmeria.CadInterop.Services;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{

    internal sealed unsafe class EnvironmentVariablesManagerInternal : Disposable, IEnvironmentVariablesManager
    {
        private Native.IEnvironmentVariablesManager* m_variablesManager;


        internal EnvironmentVariablesManagerInternal(Native.IEnvironmentVariablesManager* variablesManager)
        {
            m_variablesManager = variablesManager;

            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(variablesManager, nameof(variablesManager));
            }
            catch
            {
                Dispose(true);
                throw;
            }
        }
    }
}
