/*
 * Manages editor context menus through a native attacher and a native factory, recording each menu
 * in m_menus. RemoveMenu(descriptor) looks up the entry and detaches it through the two-argument
 * RemoveMenu overload. It then drops the entry and throws if the detach reported failure. Freeing
 * unmanaged resources runs the two-argument overload for every entry still in the map.
 */
using Galmeria.CadInterop.EditorContextMenu;
using Galmeria.CadInterop.Exceptions;
using Galmeria.Scaffolding;
using System;
using System.Collections.Generic;

namespace Galmeria.CadInterop
{
    internal sealed partial class EditorUIContextMenuManagerInternal :
        Disposable,
        IEditorUIContextMenuManager
    {
        /// <summary>
        /// Maps each MenuDescriptor to the CadObjectDescriptor that the two-argument RemoveMenu
        /// needs to detach it.
        /// </summary>
        private Dictionary<MenuDescriptor, CadObjectDescriptor> m_menus;
        private unsafe Native.IEditorUIContextMenuAttacher* m_editorUIContextMenuAttacher;
        private unsafe Native.IEditorUIContextMenuFactory* m_editorUIContextMenuFactory;
        private CadEnvironmentInternalProvider m_environmentProvider;
        private Common.Logging.ILogger m_logger;
        /// <summary>
        /// The guards check the two native pointers first and then the managed arguments. A failed
        /// check runs Dispose, which walks m_menus.
        /// </summary>
        internal unsafe EditorUIContextMenuManagerInternal(Native.IEditorUIContextMenuAttacher* editorUIContextMenuAttacher, Native.IEditorUIContextMenuFactory* editorUIContextMenuFactory, CadEnvironmentInternalProvider environmentProvider, Common.Logging.ILogger logger)
        {
            m_editorUIContextMenuAttacher = editorUIContextMenuAttacher;
            m_editorUIContextMenuFactory = editorUIContextMenuFactory;
            m_environmentProvider = environmentProvider;
            m_logger = logger;
            // Created before the guards so that the dictionary exists when Dispose runs after a
            // failed check.
            m_menus = new();
            bool isSuccess = false;
            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(editorUIContextMenuAttacher, nameof(editorUIContextMenuAttacher));
                Guard.ThrowIf.Argument.IsNullPointer(editorUIContextMenuFactory, nameof(editorUIContextMenuFactory));
                Guard.ThrowIf.Argument.IsNull(environmentProvider, nameof(environmentProvider));
                Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    Dispose();
                }
            }
        }

        /// <summary>
        /// The disposal check runs before the argument check. An unknown descriptor makes the
        /// indexer throw before anything changes. The entry is removed even when detaching fails,
        /// so the caller gets the exception and disposal will not retry that menu.
        /// </summary>
        public void RemoveMenu(MenuDescriptor descriptor)
        {
            ThrowIfDisposed();
            Guard.ThrowIf.Argument.IsNull(descriptor, nameof(descriptor));
            bool isSuccess;
            var contextMenu = m_menus[descriptor];
            isSuccess = RemoveMenu(descriptor, contextMenu);
            m_menus.Remove(descriptor);
            if (!isSuccess)
            {
                throw new Exception("Unable to detach context menu");
            }
        }

        /// <summary>
        /// Walks the map with a hand-driven enumerator, and an empty map skips the loop. The result
        /// of each two-argument RemoveMenu call is not checked, so a failed detach during disposal
        /// raises no exception.
        /// </summary>
        protected sealed override void FreeUnmanagedResources()
        {
            var menuArray = m_menus.GetEnumerator();
            if (menuArray.MoveNext())
            {
                do
                {
                    var item = menuArray.Current;
                    RemoveMenu(item.Key, item.Value);
                } while (menuArray.MoveNext());
            }
        }
    }
}
