/*
 * Holds one non-null native reactor pointer and returns it on request. The wrapper frees nothing
 * itself; RemoveWrapper deletes the pointer through CliDbObjectReactorFactory.Delete.
 */
using Galmeria.CadInterop.Reactors.ObjectReactors;
using Galmeria.CadInterop.Services;
using Galmeria.CadInterop.Objects;

namespace Galmeria.CadInterop.Internal
{
    internal unsafe sealed class DbObjectReactorWrapper
    {
        internal DbObjectReactorWrapper(DbObjectReactor* cliReactor)
        {
            this.m_cliReactor = cliReactor;
            Guard.ThrowIf.Argument.IsNullPointer(cliReactor, nameof(cliReactor));
        }

        internal DbObjectReactor* CliReactor()
        {
            return this.m_cliReactor;
        }

        private DbObjectReactor* m_cliReactor;
    }
}
