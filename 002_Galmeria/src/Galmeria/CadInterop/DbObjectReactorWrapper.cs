/*
 * Holds the pointer to one unmanaged reactor struct so it can be stored as a dictionary value. The
 * constructor rejects a null pointer, and the wrapper never frees the struct itself.
 */
using Galmeria.CadInterop.Reactors.ObjectReactors;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{
    internal sealed unsafe class DbObjectReactorWrapper
    {
        private DbObjectReactor* m_cliReactor;


        internal DbObjectReactorWrapper(DbObjectReactor* cliReactor)
        {
            m_cliReactor = cliReactor;

            Guard.ThrowIf.Argument.IsNullPointer(cliReactor, nameof(cliReactor));
        }

        internal DbObjectReactor* CliReactor()
        {
            return m_cliReactor;
        }
    }
}
