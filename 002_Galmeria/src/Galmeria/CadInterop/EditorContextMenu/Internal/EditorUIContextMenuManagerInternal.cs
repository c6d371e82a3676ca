/*
 * Tracks context menus attached to the editor's work area. Each menu is stored in m_menus under
 * its MenuDescriptor together with the host's CadObjectDescriptor for it. RemoveMenu looks the
 * native descriptor up, detaches the menu through the private two-argument overload, forgets the
 * entry, and only then reports a failure. Freeing the manager detaches each menu still in the map.
 * The native attacher and menu factory pointers, the environment provider and the logger must all
 * be present, or construction fails.
 */
using System;
using System.Collections.Generic;
using Galmeria.Common.Logging;
using Galmeria.Scaffolding;

namespace Galmeria.CadInterop.EditorContextMenu.Internal
{
    /// <summary>
    /// Внутренняя реализация менеджера контекстных меню рабочей области <see cref="IEditorUIContextMenuManager"/>.
    /// </summary>
    internal sealed partial class EditorUIContextMenuManagerInternal : Disposable
                                                             , IEditorUIContextMenuManager
    {
        /// <summary>
        /// Maps the public menu descriptor to the native descriptor the host needs in order to
        /// detach that menu.
        /// </summary>
        private Dictionary<MenuDescriptor, CadObjectDescriptor> m_menus;

        private unsafe Native.IEditorUIContextMenuAttacher* m_editorUIContextMenuAttacher;

        private unsafe Native.IEditorUIContextMenuFactory* m_editorUIContextMenuFactory;

        private CadEnvironmentInternalProvider m_environmentProvider;

        private ILogger m_logger;

        internal unsafe EditorUIContextMenuManagerInternal(Native.IEditorUIContextMenuAttacher* editorUIContextMenuAttacher
                                                         , Native.IEditorUIContextMenuFactory* editorUIContextMenuFactory
                                                         , CadEnvironmentInternalProvider environmentProvider
                                                         , ILogger logger)
        {
            m_editorUIContextMenuAttacher = editorUIContextMenuAttacher;
            m_editorUIContextMenuFactory = editorUIContextMenuFactory;
            m_environmentProvider = environmentProvider;
            m_logger = logger;

            m_menus = new Dictionary<MenuDescriptor, CadObjectDescriptor>();

            bool isInitialized = false;

            try
            {
                Guard.ThrowIf.Argument.IsNullPointer(editorUIContextMenuAttacher, nameof(editorUIContextMenuAttacher));
                Guard.ThrowIf.Argument.IsNullPointer(editorUIContextMenuFactory, nameof(editorUIContextMenuFactory));
                Guard.ThrowIf.Argument.IsNull(environmentProvider, nameof(environmentProvider));
                Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
                isInitialized = true;
            }
            finally
            {
                if (!isInitialized)
                {
                    Dispose(true);
                }
            }
        }

        public void RemoveMenu(MenuDescriptor descriptor)
        {
            // Here the disposed check comes first, so a disposed manager reports disposal even for
            // a null descriptor, unlike the osnap manager's removal.
            ThrowIfDisposed();

            Guard.ThrowIf.Argument.IsNull(descriptor, nameof(descriptor));

            // The dictionary indexer throws for a descriptor that was never stored, before
            // anything is detached or removed.
            CadObjectDescriptor nativeDescriptor = m_menus[descriptor];

            bool result = RemoveMenu(descriptor, nativeDescriptor);

            // The entry is dropped whether or not the detach worked, so after the exception below,
            // a retry with the same descriptor fails at the lookup.
            m_menus.Remove(descriptor);

            if (!result)
            {
                throw new Exception("Unable to detach context menu");
            }
        }

        protected override sealed void FreeUnmanagedResources()
        {
            foreach (var menu in m_menus)
            {
                // Uses the two-argument overload and ignores its result, so a failed detach
                // neither throws here nor stops the loop; the public RemoveMenu would remove
                // entries from m_menus, which this loop is enumerating.
                RemoveMenu(menu.Key, menu.Value);
            }
        }
    }
}
