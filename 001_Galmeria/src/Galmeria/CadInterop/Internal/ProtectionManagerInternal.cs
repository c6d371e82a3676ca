/*
 * Wraps a native protection manager pointer behind IProtectionManager. A null pointer disposes the
 * new instance and the exception is rethrown. Unlike the other constructors in these classes, this
 * one is public.
 */
using Galmeria.CadInterop.Services;

#nullable disable

namespace Galmeria.CadInterop.Internal
{
    internal unsafe sealed class ProtectionManagerInternal : Scaffolding.Disposable, IProtectionManager
    {
        public ProtectionManagerInternal(Native.IProtectionManager* protectionManager)
        {
            this.m_protectionManager = protectionManager;
            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(protectionManager, nameof(protectionManager));
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        private Native.IProtectionManager* m_protectionManager;
    }
}
