/*
 * Unsealed disposable wrapper that stores the native IGiGeometry pointer passed to its
 * constructor, unchecked.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{
    internal unsafe class GiGeometry : Disposable, IGiGeometry
    {
        private Native.IGiGeometry* m_geometry;

        internal GiGeometry(Native.IGiGeometry* geometry)
        {
            m_geometry = geometry;
        }
    }
}
