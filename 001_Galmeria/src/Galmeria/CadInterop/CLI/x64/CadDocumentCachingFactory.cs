using System;

using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.CLI.x64
{
    internal class CadDocumentCachingFactory : Disposable, ICadDocumentCachingFactory
    {
        private ICadDocumentFactory m_cadDocumentFactory;

        internal CadDocumentCachingFactory(ICadDocumentFactory cadDocumentFactory)
        {
            // Assigned before the guard so that Dispose after a failed check runs on a consistent
            // instance.
            m_cadDocumentFactory = cadDocumentFactory;

            Boolean success = false;

            try
            {
                // A null inner factory makes construction throw and leaves the instance disposed.
                Guard.ThrowIf.Argument.IsNull(cadDocumentFactory, nameof(cadDocumentFactory));

                success = true;
            }
            finally
            {
                if (!success)
                {
                    this.Dispose();
                }
            }
        }
    }
}
