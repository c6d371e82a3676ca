/*
 * Returns a new ContextMenu on each Create call and refuses to do so once disposed.
 */
using Galmeria.CadInterop.EditorContextMenu;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop
{
    internal sealed class ContextMenuFactoryInternal
        : Disposable,
        IContextMenuFactoryInternal
    {
        public IContextMenuInternal Create()
        {
            ThrowIfDisposed();
            return new ContextMenu();
        }
    }
}
