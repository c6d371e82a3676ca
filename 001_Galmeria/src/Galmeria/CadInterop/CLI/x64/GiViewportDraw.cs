/*
 * Adds viewport geometry and the viewport to the common draw members. On disposal it releases them
 * after the base class has released traits and context.
 */
using System;

using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.CLI.x64
{
    internal sealed class GiViewportDraw : GiCommonDraw, IGiViewportDraw
    {
        private IGiViewportGeometry m_geometry;
        private IGiViewport m_viewport;

        public IGiViewportGeometry ViewportGeometry()
        {
            this.ThrowIfDisposed();
            return m_geometry;
        }

        public IGiViewport Viewport()
        {
            this.ThrowIfDisposed();
            return m_viewport;
        }

        protected sealed override void FreeManagedResources()
        {
            // Base cleanup runs first, then the viewport, then the geometry; each is disposed only
            // if it implements IDisposable.
            base.FreeManagedResources();
            if (m_viewport is IDisposable viewport) { viewport.Dispose(); }
            if (m_geometry is IDisposable geometry) { geometry.Dispose(); }
        }
    }
}
