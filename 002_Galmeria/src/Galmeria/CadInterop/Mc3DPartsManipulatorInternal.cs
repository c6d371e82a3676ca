/*
 * Wraps the native 3D parts manipulator pointer for the managed parametric modeling interface. The
 * pointer is stored first and then checked, so Dispose(true) in the failure path runs on a fully
 * assigned object before the exception is rethrown.
 */
using Galmeria.CadInterop.ParametricModeling;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{

    /// <summary>
    /// Основной интерфейс для доступа к менеджеру списков параметров
    /// </summary>
    internal class Mc3DPartsManipulatorInternal : Disposable, IMc3DPartsManipulator
    {
        private unsafe Native.IMc3DPartsManipulator* m_mc3DPartsManipulator;


        internal unsafe Mc3DPartsManipulatorInternal(Native.IMc3DPartsManipulator* mc3DPartsManipulator)
        {
            m_mc3DPartsManipulator = mc3DPartsManipulator;
            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(mc3DPartsManipulator, nameof(mc3DPartsManipulator));
            }
            catch
            {
                Dispose(true);
                throw;
            }
        }
    }
}
