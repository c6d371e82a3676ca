/*
 * Sealed DbEntity subclass that keeps a native IDbSurface pointer.
 */
using Galmeria.CadInterop.Objects.Primitives;

namespace Galmeria.CadInterop.Objects
{
    internal sealed unsafe class DbSurface : DbEntity, IDbSurfaceInternal
    {

        private Native.IDbSurface* m_surface;
    }
}
