/*
 * Declares the drawing-side interfaces the host hands to objects: IGiWorldDraw adds world
 * geometry, and IGiViewportDraw adds viewport geometry and the viewport, both on top of the traits
 * and context every draw shares.
 */
namespace Galmeria.CadInterop.Objects.Primitives
{
    public interface IInputManager
    {
    }

    public interface IGiContext
    {
    }

    public interface IGiSubEntityTraits
    {
    }

    internal interface IGiSubEntityTraitsInternal
    {
    }

    public interface IGiViewport
    {
    }

    public interface IGsMarkerController
    {
    }

    /// <summary>
    /// What the host hands an object to draw itself with.
    /// </summary>
    public interface IGiCommonDraw
    {
        IGiSubEntityTraits SubEntityTraits();

        IGiContext Context();
    }

    public interface IGiWorldDraw : IGiCommonDraw
    {
        IGiWorldGeometry Geometry();
    }

    public interface IGiViewportDraw : IGiCommonDraw
    {
        IGiViewportGeometry ViewportGeometry();

        IGiViewport Viewport();
    }
}
