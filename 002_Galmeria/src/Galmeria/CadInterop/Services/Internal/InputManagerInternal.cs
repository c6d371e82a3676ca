/*
 * Holds the host's native input manager pointer behind IInputManager; the constructor rejects a
 * null pointer and disposes the partly built object before the exception leaves.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.Services.Internal
{
    internal sealed unsafe class InputManagerInternal : Disposable
                                                      , IInputManager
    {
        private Native.IInputManager* m_inputManager;

        internal InputManagerInternal(Native.IInputManager* inputManager)
        {
            // Assigned before the guard, so the disposal in the finally block sees the pointer as
            // passed.
            m_inputManager = inputManager;

            bool isInitialized = false;

            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(inputManager, nameof(inputManager));
                isInitialized = true;
            }
            finally
            {
                if (!isInitialized)
                {
                    Dispose(true);
                }
            }
        }
    }
}
