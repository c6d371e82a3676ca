/*
 * Wraps a native Mc3D parts manipulator pointer behind IMc3DPartsManipulator. The pointer is
 * stored before the check, so the disposal that follows a null pointer sees the assigned field
 * before the exception is rethrown.
 */
using Galmeria.CadInterop.ParametricModeling;

#nullable disable

namespace Galmeria.CadInterop.Internal
{
    internal unsafe class Mc3DPartsManipulatorInternal : Scaffolding.Disposable, IMc3DPartsManipulator
    {
        internal Mc3DPartsManipulatorInternal(Native.IMc3DPartsManipulator* mc3DPartsManipulator)
        {
            this.m_mc3DPartsManipulator = mc3DPartsManipulator;
            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(mc3DPartsManipulator, nameof(mc3DPartsManipulator));
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        private Native.IMc3DPartsManipulator* m_mc3DPartsManipulator;
    }
}
