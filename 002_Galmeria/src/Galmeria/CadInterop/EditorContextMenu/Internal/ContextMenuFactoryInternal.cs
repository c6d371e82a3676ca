/*
 * Hands out a new ContextMenu on every Create call, as long as the factory has not been disposed.
 */
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.EditorContextMenu.Internal
{
    internal sealed class ContextMenuFactoryInternal : Disposable
                                                     , IContextMenuFactory
    {
        public IContextMenuInternal Create()
        {
            ThrowIfDisposed();

            return new ContextMenu();
        }
    }
}
