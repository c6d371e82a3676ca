/*
 * Wraps a native environment-variables manager pointer behind the internal service interface. A
 * null pointer at construction disposes the instance and the exception is rethrown.
 */
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.Internal
{
    internal unsafe sealed class EnvironmentVariablesManagerInternal : Disposable, Services.IEnvironmentVariablesManagerInternal
    {
        internal EnvironmentVariablesManagerInternal(Native.IEnvironmentVariablesManager* variablesManager)
        {
            this.m_variablesManager = variablesManager;
            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(variablesManager, nameof(variablesManager));
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        /// <summary>
        /// Set once in the constructor and not reassigned in this class.
        /// </summary>
        private Native.IEnvironmentVariablesManager* m_variablesManager;
    }
}
