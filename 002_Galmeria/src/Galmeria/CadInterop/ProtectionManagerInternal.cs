/*
 * Stores the native protection manager pointer behind the managed interface. The constructor is
 * public and requires a non-null pointer; on failure it disposes the new object before rethrowing.
 */
using Galmeria.CadInterop.Services;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{
    internal sealed unsafe class ProtectionManagerInternal : Disposable, IProtectionManager
    {
        private Native.IProtectionManager* m_protectionManager;

        public ProtectionManagerInternal(Native.IProtectionManager* protectionManager)
        {
            m_protectionManager = protectionManager;

            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(protectionManager, nameof(protectionManager));
            }
            catch
            {
                Dispose(true);
                throw;
            }
        }
    }
}
