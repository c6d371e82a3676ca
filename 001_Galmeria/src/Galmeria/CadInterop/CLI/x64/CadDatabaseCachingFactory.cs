using System;
using System.Collections.Concurrent;

using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.CLI.x64
{
    internal class CadDatabaseCachingFactory : Disposable, ICadDatabaseCachingFactory
    {
        private ICadDatabaseFactory m_cadDatabaseFactory;

        internal CadDatabaseCachingFactory(ICadDatabaseFactory cadDatabaseFactory)
        {
            // Stored before the guard so that Dispose after a failed check sees a consistent
            // instance.
            m_cadDatabaseFactory = cadDatabaseFactory;

            Boolean success = false;

            try
            {
                // A null inner factory makes construction throw and leaves the instance disposed.
                Guard.ThrowIf.Argument.IsNull(cadDatabaseFactory, nameof(cadDatabaseFactory));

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
