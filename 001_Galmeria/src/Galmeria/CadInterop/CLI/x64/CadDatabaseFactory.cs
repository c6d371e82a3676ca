/*
 * Creates database wrappers, and provides a helper that recovers a managed object from a GC handle
 * passed as a 64-bit integer. The database reactor factory is not a constructor argument, so
 * SetDatabaseReactorFactory must be called before Create. Create passes the stored factory into
 * each CadDatabase, and that constructor rejects a null one.
 */
using System;
using System.Runtime.InteropServices;

using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.Common.Logging;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.CLI.x64
{
    internal static class GCHandleHelper
    {
        internal static T FromGCHandlePtr<T>(Int64 handlePtrT) where T : class
        {
            T instance;
            IntPtr handlePtr = (IntPtr)handlePtrT;
            // A zero handle is rejected before GCHandle.FromIntPtr is called, and a null target is
            // rejected after the cast. A target of another type makes the cast throw instead.
            Guard.ThrowIf.Variable.IsIntPtrZero(handlePtr, "handlePtr");

            GCHandle gcHandle = GCHandle.FromIntPtr(handlePtr);
            instance = (T)gcHandle.Target;

            Guard.ThrowIf.Variable.IsNull(instance, "instance");

            return instance;
        }
    }

    internal class CadDatabaseFactory : Disposable, ICadDatabaseFactory
    {
        private DatabaseReactorFactory m_databaseReactorFactory;
        private CadEnvironmentInternalProvider m_environmentProvider;
        private ILogger m_logger;

        internal CadDatabaseFactory(CadEnvironmentInternalProvider environmentProvider, ILogger logger)
        {
            m_environmentProvider = environmentProvider;
            m_logger = logger;

            // If either guard throws, the finally block disposes the instance before the exception
            // propagates.
            Boolean success = false;
            try
            {
                Guard.ThrowIf.Argument.IsNull(environmentProvider, nameof(environmentProvider));
                Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));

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

        internal void SetDatabaseReactorFactory(DatabaseReactorFactory databaseReactorFactory)
        {
            Guard.ThrowIf.Argument.IsNull(databaseReactorFactory, nameof(databaseReactorFactory));
            m_databaseReactorFactory = databaseReactorFactory;
        }

        public unsafe ICadDatabase Create(Native.ICadDatabase* database)
        {
            this.ThrowIfDisposed();
            return new CadDatabase(database, m_databaseReactorFactory);
        }
    }
}
