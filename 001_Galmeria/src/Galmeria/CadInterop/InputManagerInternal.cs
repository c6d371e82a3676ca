/*
 * Wraps a native input-manager pointer as a disposable IInputManagerInternal. The constructor
 * rejects a null pointer and disposes the instance before throwing.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Services;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{
    internal sealed class InputManagerInternal : Disposable, IInputManagerInternal
    {
        /// <summary>
        /// The pointer is assigned before the guard, so Dispose after a failed check sees the
        /// stored value.
        /// </summary>
        internal unsafe InputManagerInternal(Native.IInputManager* inputManager)
        {
            m_inputManager = inputManager;
            bool isSuccess = false;
            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(inputManager, nameof(inputManager));
                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    Dispose();
                }
            }
        }

        private unsafe Native.IInputManager* m_inputManager;
    }
}
