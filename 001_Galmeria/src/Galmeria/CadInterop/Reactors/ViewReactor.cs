using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.Reactors.ViewReactor
{
    /// <summary>
    /// The managed side of the layer's view reactor; the host holds it through the view reactor
    /// manager.
    /// </summary>
    internal sealed class ViewReactorInternal : Disposable
    {
    }
}
