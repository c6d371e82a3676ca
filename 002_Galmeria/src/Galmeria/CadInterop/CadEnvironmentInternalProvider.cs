using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{
    /// <summary>
    /// Gives the layer's services the environment they were started in.
    /// </summary>
    internal sealed class CadEnvironmentInternalProvider : Disposable
    {
    }
}
