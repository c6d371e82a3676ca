using System;
using System.Runtime.InteropServices;

using Galmeria.CadInterop.Reactors.DatabaseReactors;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.CLI.x64
{
    /// <summary>
    /// Implements methods to allocate unmanaged <see cref="DatabaseReactor"/> instances that forward to managed database reactor logic.
    /// </summary>
    internal sealed class DatabaseReactorFactory : Disposable
    {
        private ICadDatabaseCachingFactory m_cadDatabaseCachingFactory;
        private IObjectMapping m_objectMapping;

        /// <summary>
        /// Initializes a new instance of <c>DatabaseReactorFactory</c>.
        /// </summary>
        /// <param name="cadDatabaseCachingFactory">The <see cref="ICadDatabaseCachingFactory"/> instance used to either retrieve or create an <see cref="CadDatabase"/> instance.</param>
        /// <param name="objectMapping">The <see cref="IObjectMapping"/> instance passed to each created <see cref="DatabaseReactor"/> instance.</param>
        internal DatabaseReactorFactory(ICadDatabaseCachingFactory cadDatabaseCachingFactory, IObjectMapping objectMapping)
        {
            m_cadDatabaseCachingFactory = cadDatabaseCachingFactory;
            m_objectMapping = objectMapping;

            // Fields are assigned before the guards so that Dispose on a failed check sees the
            // same state a normal instance would.
            Boolean success = false;

            try
            {
                Guard.ThrowIf.Argument.IsNull(cadDatabaseCachingFactory, nameof(cadDatabaseCachingFactory));
                Guard.ThrowIf.Argument.IsNull(objectMapping, nameof(objectMapping));

                success = true;
            }
            finally
            {
                if (!success)
                {
                    // A null argument disposes the half-built instance before the exception leaves
                    // the constructor.
                    this.Dispose();
                }
            }
        }

        /// <summary>
        /// Allocates a new unmanaged <see cref="DatabaseReactor"/> instance and initializes it with the parameters passed to <c>Create</c>.
        /// </summary>
        /// <param name="databaseReactorInternal">The <see cref="DatabaseReactorInternal"/> instance which implements managed database reactor logic.</param>
        /// <returns>A pointer to an allocated <see cref="DatabaseReactor"/> instance.</returns>
        internal unsafe global::CLI.IDatabaseReactor* Create(DatabaseReactorInternal databaseReactorInternal)
        {
            Guard.ThrowIf.Argument.IsNull(databaseReactorInternal, nameof(databaseReactorInternal));

            // Checked after the argument guard, so a null argument is reported even on a disposed
            // factory.
            base.ThrowIfDisposed();

            // The constructor call below initialises this raw block in place.
            DatabaseReactor* databaseReactor = (DatabaseReactor*)NativeMemory.Alloc((nuint)sizeof(DatabaseReactor));

            Boolean success = false;

            try
            {
                // A failed allocation yields null to the caller instead of an exception.
                if (databaseReactor != null)
                {
                    global::CLI.IDatabaseReactor* result = (global::CLI.IDatabaseReactor*)DatabaseReactor_ctor(databaseReactor, databaseReactorInternal, m_cadDatabaseCachingFactory, m_objectMapping);
                    success = true;
                    return result;
                }

                // The null path counts as success so that the finally block does not free a null
                // pointer.
                success = true;
                return null;
            }
            finally
            {
                if (!success)
                {
                    // Reached only if the native constructor throws, so the block is freed exactly
                    // once and never after a pointer has been returned.
                    NativeMemory.Free(databaseReactor);
                }
            }
        }

        /// <summary>
        /// Releases a reactor made by <c>Create</c>: its handles to the managed parts, then its memory.
        /// </summary>
        internal unsafe void Delete(global::CLI.IDatabaseReactor* databaseReactor)
        {
            Guard.ThrowIf.Argument.IsNullPointer(databaseReactor, nameof(databaseReactor));

            var slots = (long*)databaseReactor;
            Module1.FreeDatabaseReactorHandle((DatabaseReactorHandle*)(slots + 1));
            Module1.FreeDatabaseCachingFactoryHandle((DatabaseCachingFactoryHandle*)(slots + 2));
            Module1.FreeObjectMappingHandle((ObjectMappingHandle*)(slots + 3));
            NativeMemory.Free(databaseReactor);
        }

        /// <summary>
        /// Builds the reactor in place: the host's view of it first (an interface with no slots), then
        /// the handles of the managed reactor, the database caching factory and the object mapping.
        /// </summary>
        private static unsafe DatabaseReactor* DatabaseReactor_ctor(DatabaseReactor* databaseReactor, DatabaseReactorInternal databaseReactorInternal, ICadDatabaseCachingFactory cadDatabaseCachingFactory, IObjectMapping objectMapping)
        {
            var slots = (long*)databaseReactor;
            slots[0] = 0;
            Module1.AllocDatabaseReactorHandle((DatabaseReactorHandle*)(slots + 1), databaseReactorInternal);
            Module1.AllocDatabaseCachingFactoryHandle((DatabaseCachingFactoryHandle*)(slots + 2), cadDatabaseCachingFactory);
            Module1.AllocObjectMappingHandle((ObjectMappingHandle*)(slots + 3), objectMapping);
            return databaseReactor;
        }
    }
}
