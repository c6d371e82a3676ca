using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Services;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{
    /// <summary>
    /// Открывает объекты уже открытого документа CAD
    /// </summary>
    internal sealed unsafe partial class OpenCadObjectServiceInternal : Disposable, IOpenCadObjectService
    {
        private Native.IOpenCadObjectService* m_openCadObjectService;
        private IObjectMapping m_objectMapping;


        internal OpenCadObjectServiceInternal(Native.IOpenCadObjectService* openCadObjectService, IObjectMapping objectMapping)
        {
            m_openCadObjectService = openCadObjectService;
            m_objectMapping = objectMapping;

            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(openCadObjectService, nameof(openCadObjectService));
                Guard.ThrowIf.Argument.IsNull(objectMapping, nameof(objectMapping));
            }
            catch
            {
                Dispose(true);
                throw;
            }
        }


        /// <see cref="IOpenCadObjectService.TryOpen{T}(ObjectId, OpenMode, ref T)"/>
        public bool TryOpen<T>(ObjectId id, OpenMode mode, ref T openedObject) where T : ICadDbObject
        {
            ThrowIfDisposed();

            // The out value is reset first, so a failed open leaves the caller with default rather
            // than a stale object.
            openedObject = default;
            // The false flag goes to the four-argument overload, which decides its meaning.
            return TryOpen(id, mode, false, ref openedObject);
        }


        /// <summary>
        /// Устанавливает значение флага, который отображается в свойстве <see cref="ICadDbObject.WasOpened"/>
        /// в <see langword="true"/>.На случай, если исходный объект не <see cref="ICadDbObject"/>, а просто <see
        /// cref="ICadDbObjectReadOnly"/> можно добавить проверку в метод, если это нужно.
        /// </summary>
        /// <param name="object">Объект платформы для которого устанавливается флаг.</param>
        private void SetWasOpened(ICadDbObject @object)
        {
            ((ICadDbObjectInternal)@object).WasOpened();
        }
    }
}
