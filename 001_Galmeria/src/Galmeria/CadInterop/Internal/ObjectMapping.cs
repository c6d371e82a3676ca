/*
 * Maps native database-object pointers to managed objects. The primitives factory can be supplied
 * after construction.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Objects;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

#nullable disable

namespace Galmeria.CadInterop.Internal
{
    internal unsafe sealed partial class ObjectMapping : Scaffolding.Disposable, IObjectMapping
    {
        /// <summary>
        /// Reports success exactly when MapInternal yields a non-null object. The result is
        /// marshaled as a single byte for native callers.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public bool TryMap(Native.ICadDbObject* @object, out ICadDbObject? mappedObject)
        {
            ThrowIfDisposed();
            mappedObject = MapInternal(@object);
            return mappedObject is not null;
        }

        /// <summary>
        /// Replaces any earlier factory. Null is rejected, and no disposal check is made.
        /// </summary>
        internal void SetCadPrimitivesFactory(CadPrimitivesFactoryInternal cadPrimitivesFactoryInternal)
        {
            Guard.ThrowIf.Argument.IsNull(cadPrimitivesFactoryInternal, nameof(cadPrimitivesFactoryInternal));
            this.m_cadPrimitivesFactoryInternal = cadPrimitivesFactoryInternal;
        }

        private CadPrimitivesFactoryInternal m_cadPrimitivesFactoryInternal;
    }
}
