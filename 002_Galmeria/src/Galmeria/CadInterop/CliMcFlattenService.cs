/*
 * Wraps a native flatten service pointer behind the managed service interface. The constructor
 * stores the pointer and rejects a null one. On failure it disposes itself before rethrowing, so
 * cleanup runs even though the caller never gets the instance.
 */
using Galmeria.CadInterop.Services;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{
    /// <summary>
    /// Сервис отображения 3D в 2D
    /// </summary>
    internal class CliMcFlattenService : Disposable, IMcFlattenService
    {
        private unsafe Native.IMcFlattenService* m_mcFlattenService;


        internal unsafe CliMcFlattenService(Native.IMcFlattenService* mcFlattenService)
        {
            m_mcFlattenService = mcFlattenService;

            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(mcFlattenService, nameof(mcFlattenService));
            }
            catch
            {
                Dispose(true);
                throw;
            }
        }
    }
}
