/*
 * Derives from DbImage and keeps a native IDbRasterImage pointer of its own.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.CadInterop.Objects.Primitives.Images;

namespace Galmeria.CadInterop.Objects
{
    internal class DbRasterImage:DbImage, IDbRasterImageInternal
    {
        private unsafe Native.IDbRasterImage* m_dbRasterImage;
    }
}
