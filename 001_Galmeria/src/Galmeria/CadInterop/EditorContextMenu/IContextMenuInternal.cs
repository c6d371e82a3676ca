/*
 * An empty public interface, with no members here.
 */
namespace Galmeria.CadInterop.EditorContextMenu
{
    public interface IContextMenuInternal
    {
    }
}
