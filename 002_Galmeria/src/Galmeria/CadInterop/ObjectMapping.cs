using Galmeria.CadInterop.Objects;
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Objects.Primitives.Internal;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{
    /// <summary>
    /// Позволяет маппировать объекты платформы в замапленные объекты
    /// </summary>
    internal sealed unsafe partial class ObjectMapping : Disposable, IObjectMapping
    {
        private CadPrimitivesFactoryInternal m_cadPrimitivesFactoryInternal;


        /// <summary>
        /// Пытается произвести маппинг указанного объекта
        /// </summary>
        /// <param name="object">Нативный объект, который необходимо замаппировать</param>
        /// <param name="mappedObject">Результат маппинга или null</param>
        public bool TryMap(Native.ICadDbObject* @object, ref ICadDbObject mappedObject)
        {
            ThrowIfDisposed();

            // The assignment and the null test happen in one expression: mappedObject is always
            // overwritten, with null when mapping fails, and the result is true only for a
            // non-null mapping.
            return (mappedObject = MapInternal(@object)) is object;
        }


        /// <summary>
        /// Устанавливает <see cref="CadPrimitivesFactoryInternal"/>, если по каким-либо причинам
        /// его проинициализировать сразу не вышло. Поэтому может быть вызван один раз.
        /// </summary>
        internal void SetCadPrimitivesFactory(CadPrimitivesFactoryInternal cadPrimitivesFactoryInternal)
        {
            Guard.ThrowIf.Argument.IsNull(cadPrimitivesFactoryInternal, nameof(cadPrimitivesFactoryInternal));
            m_cadPrimitivesFactoryInternal = cadPrimitivesFactoryInternal;
        }
    }
}
