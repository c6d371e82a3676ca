using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.Reactors.ApplicationReactors
{
    internal sealed class DocManagerReactorInternal : Disposable
    {
    }

    internal sealed class EditorReactorInternal : Disposable
    {
    }
}
