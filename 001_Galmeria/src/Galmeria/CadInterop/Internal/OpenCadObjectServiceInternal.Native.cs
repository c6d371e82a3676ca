/*
 * TryOpen asks the host to open an object by its id, maps the native pointer to a wrapper of type
 * T and marks that wrapper as opened. A failed host status or a failed mapping gives false, with
 * openedObject left at default.
 */
using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.Primitives;

namespace Galmeria.CadInterop.Internal
{
    /// <summary>
    /// The host's open call, and the open that answers false instead of throwing.
    /// </summary>
    internal unsafe sealed partial class OpenCadObjectServiceInternal
    {
        public bool TryOpen<T>(ObjectId id, OpenMode mode, bool openErasedOne, out T? openedObject) where T : ICadDbObject
        {
            ThrowIfDisposed();

            openedObject = default;
            Native.ICadDbObject* nativeOpenedObject = null;
            // Any status other than eOk gives false; the host's failure is not turned into an
            // exception here.
            if (OpenNative(id, mode, openErasedOne, ref nativeOpenedObject) != Native.ErrorStatus.eOk)
                return false;

            // An object of another class than T is closed again in the host.
            T mappedObject = default;
            if (!this.m_objectMapping.TryMap(nativeOpenedObject, ref mappedObject))
            {
                // The status of this Close is not checked; the method returns false either way.
                nativeOpenedObject->vtbl->Close(nativeOpenedObject);
                return false;
            }
            // Reached only when both the open and the mapping succeeded.
            SetWasOpened(mappedObject);
            openedObject = mappedObject;
            return true;
        }

        private Native.ErrorStatus OpenNative(ObjectId id, OpenMode mode, bool openErasedOne, ref Native.ICadDbObject* openedObject)
        {
            // Pinning the ref lets the host write the opened pointer straight into the caller's
            // variable.
            fixed (Native.ICadDbObject** result = &openedObject)
            {
                // The mode goes across as its enum value (ForRead 0, ForWrite 1, ForNotify 2) and
                // the erased flag as the byte 1 or 0.
                return this.m_openCadObjectService->vtbl->Open(this.m_openCadObjectService, new Native.ObjectId { Handle = id.Handle }, (int)mode, openErasedOne ? (byte)1 : (byte)0, result);
            }
        }
    }
}
