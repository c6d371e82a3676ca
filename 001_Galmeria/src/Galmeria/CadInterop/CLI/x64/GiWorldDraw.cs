/*
 * Adds world geometry and the native world-draw pointer to the common draw members. Disposal
 * releases the base members first, then the geometry if it is disposable. The native pointer is
 * returned as is and is not released here.
 */
using System;

using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.CLI.x64
{
    internal sealed class GiWorldDraw : GiCommonDraw, IGiWorldDraw
    {
        private IGiWorldGeometry m_geometry;
        private unsafe Native.IGiWorldDraw* m_worldDraw;

        public IGiWorldGeometry Geometry()
        {
            this.ThrowIfDisposed();
            return m_geometry;
        }

        protected sealed override void FreeManagedResources()
        {
            base.FreeManagedResources();

            if (m_geometry is IDisposable geometry) { geometry.Dispose(); }
        }

        internal unsafe Native.IGiWorldDraw* NativeInstance()
        {
            this.ThrowIfDisposed();
            return m_worldDraw;
        }
    }
}
