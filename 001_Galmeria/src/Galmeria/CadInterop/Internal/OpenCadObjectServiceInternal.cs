/*
 * Opens database objects by id through a native service and returns them as managed objects via
 * the object mapping. The generic Open calls the native open, turns a failure result into an
 * exception, maps the pointer to the requested type and marks the result as opened. The
 * non-generic Open delegates to it, and TryOpen forwards to a four-argument overload.
 */
using Galmeria.CadInterop.Objects.Primitives;
using System.Runtime.InteropServices;
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Services;

#nullable disable

namespace Galmeria.CadInterop.Internal
{
    internal unsafe sealed partial class OpenCadObjectServiceInternal : Scaffolding.Disposable, Services.IOpenCadObjectService
    {
        #region Constructor

        internal OpenCadObjectServiceInternal(Native.IOpenCadObjectService* openCadObjectService, IObjectMapping objectMapping)
        {
            this.m_openCadObjectService = openCadObjectService;
            this.m_objectMapping = objectMapping;
            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(openCadObjectService, nameof(openCadObjectService));
                Guard.ThrowIf.Argument.IsNull(objectMapping, nameof(objectMapping));
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        #endregion

        #region IOpenCadObjectService

        public ICadDbObject? Open(ObjectId id, OpenMode mode, [MarshalAs(UnmanagedType.U1)] bool openErasedOne)
        {
            return this.Open<ICadDbObject>(id, mode, openErasedOne);
        }

        public T? Open<T>(ObjectId id, OpenMode mode, [MarshalAs(UnmanagedType.U1)] bool openErasedOne) where T : ICadDbObject
        {
            ThrowIfDisposed();

            Native.ICadDbObject* nativeOpenedObject = null;
            // Throw.IfFail turns a failing result from the native open into an exception, so
            // mapping runs only after a successful open.
            Throw.IfFail(OpenNative(id, mode, openErasedOne, ref nativeOpenedObject));
            T? mappedObject = this.m_objectMapping.Map<T>(nativeOpenedObject);
            // Marks the result through ICadDbObjectInternal. Any T returned here must also
            // implement that internal interface, or the cast throws InvalidCastException.
            SetWasOpened(mappedObject);

            return mappedObject;
        }

        [return:MarshalAs(UnmanagedType.U1)]
        public bool TryOpen<T>(ObjectId id, OpenMode mode, out T? openedObject) where T : ICadDbObject
        {
            ThrowIfDisposed();
            openedObject = default;
            // Erased objects are never opened through this overload, because it passes false for
            // openErasedOne.
            return TryOpen<T>(id, mode, false, out openedObject);
        }

        #endregion

        #region Private section

        private void SetWasOpened(ICadDbObject @object)
        {
            ((Objects.ICadDbObjectInternal)@object).WasOpened();
        }

        #endregion

        #region Fields

        private Native.IOpenCadObjectService* m_openCadObjectService;

        private IObjectMapping m_objectMapping;

        #endregion
    }
}
