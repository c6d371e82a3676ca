namespace Galmeria.CadInterop.EditorContextMenu.Internal
{
    /// <summary>
    /// Attaches the menus that the host's menu factory makes, and detaches them.
    /// </summary>
    internal sealed partial class EditorUIContextMenuManagerInternal
    {
        public unsafe void AddMenu(MenuDescriptor descriptor)
        {
            ThrowIfDisposed();

            Guard.ThrowIf.Argument.IsNull(descriptor, nameof(descriptor));

            Native.IEditorUIContextMenu* menu = null;
            Throw.IfFail(m_editorUIContextMenuFactory->vtbl->Create(m_editorUIContextMenuFactory, &menu));

            nint nativeDescriptor;
            Throw.IfFail(m_editorUIContextMenuAttacher->vtbl->Attach(m_editorUIContextMenuAttacher, menu, &nativeDescriptor));
            m_menus.Add(descriptor, new CadObjectDescriptor(nativeDescriptor));
        }

        /// <summary>
        /// Answers whether the host detached the menu.
        /// </summary>
        private unsafe bool RemoveMenu(MenuDescriptor descriptor, CadObjectDescriptor nativeDescriptor)
        {
            return m_editorUIContextMenuAttacher->vtbl->Detach(m_editorUIContextMenuAttacher, nativeDescriptor.Handle) != 0;
        }
    }
}
