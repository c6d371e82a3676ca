namespace Galmeria.CadInterop.EditorContextMenu
{
    /// <summary>
    /// The add-in's key of a context menu it adds to the editor.
    /// </summary>
    public sealed class MenuDescriptor
    {
    }

    /// <summary>
    /// The host's descriptor of an attached menu, needed to detach it.
    /// </summary>
    internal sealed record CadObjectDescriptor(nint Handle);

    public interface IEditorUIContextMenuManager
    {
        void AddMenu(MenuDescriptor descriptor);

        void RemoveMenu(MenuDescriptor descriptor);
    }

    public interface IContextMenuFactory
    {
        IContextMenuInternal Create();
    }
}
