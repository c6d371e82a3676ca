using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{
    /// <summary>
    /// Gives the layer's services the environment they were started in; the holder sets it once
    /// every service is built.
    /// </summary>
    internal sealed class CadEnvironmentInternalProvider : Disposable
    {
        internal CadEnvironment CadEnvironment { get; set; }

        protected override void FreeManagedResources()
        {
            CadEnvironment?.Dispose();
        }
    }
}
