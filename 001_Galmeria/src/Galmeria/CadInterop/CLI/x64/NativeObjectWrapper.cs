using Galmeria.CadInterop.Objects;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.CLI.x64
{
    /// <summary>
    /// Serves as a wrapper for a pointer to an unmanaged <c>Native.ICadDbObject</c> instance.
    /// </summary>
    internal sealed class NativeObjectWrapper : INativeObjectWrapper
    {
        private unsafe Native.ICadDbObject* m_nativeObject;

        internal unsafe NativeObjectWrapper(Native.ICadDbObject* nativeObject)
        {
            m_nativeObject = nativeObject;
            // The guard runs after the assignment, so a null pointer throws and the object is
            // never handed to a caller.
            Guard.ThrowIf.Argument.IsNullPointer(nativeObject, nameof(nativeObject));
        }

        /// <summary>
        /// Returns the pointer as given; the wrapper neither owns nor releases it.
        /// </summary>
        internal unsafe Native.ICadDbObject* ToPointer()
        {
            return m_nativeObject;
        }
    }
}
