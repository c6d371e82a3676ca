/*
 * Declares unmanaged layouts for the host's user interface services: palette sets and palettes,
 * editor context menus, custom object snap modes with their glyphs and infos, and the main window.
 * Each callable interface is a struct whose one field points at a table of Cdecl function
 * pointers. A call reads that table and passes the interface pointer back as the first argument.
 * Factories return new objects through a pointer-to-pointer argument and report the outcome as an
 * ErrorStatus. The empty structs only give pointers a type.
 */
namespace Native
{
    internal unsafe struct ICadPaletteSetFactory
    {
        /// <summary>
        /// The table pointer is the struct's only field, so a pointer to the interface is also a
        /// pointer to the stored address of its table.
        /// </summary>
        public Vtbl* vtbl;

        /// <summary>
        /// The slot order is the binary layout the host fills in; inserting or reordering fields
        /// makes calls reach the wrong host function.
        /// </summary>
        public struct Vtbl
        {
            /// <summary>
            /// The new set is written through the second argument; check the returned status before
            /// using it.
            /// </summary>
            public delegate* unmanaged[Cdecl]<ICadPaletteSetFactory*, ICadPaletteSet**, ErrorStatus> Create;
            public delegate* unmanaged[Cdecl]<ICadPaletteSetFactory*, ICadPaletteSet*, ErrorStatus> Delete;
        }
    }

    internal unsafe struct ICadPaletteSet
    {
        public Vtbl* vtbl;

        public struct Vtbl
        {
            /// <summary>
            /// The added palette comes back through the out argument, so the layer can then give it
            /// a state monitor through SetStateMonitor.
            /// </summary>
            public delegate* unmanaged[Cdecl]<ICadPaletteSet*, ICadPalette**, ErrorStatus> AddPalette;
        }
    }

    internal unsafe struct ICadPalette
    {
        public Vtbl* vtbl;

        public struct Vtbl
        {
            /// <summary>
            /// Hands the palette the layer's monitor, which the host tells when the palette is
            /// closed or resized.
            /// </summary>
            public delegate* unmanaged[Cdecl]<ICadPalette*, global::CLI.ICadPaletteStateMonitor*, void> SetStateMonitor;
        }
    }

    internal unsafe struct IEditorUIContextMenuFactory
    {
        public Vtbl* vtbl;

        public struct Vtbl
        {
            public delegate* unmanaged[Cdecl]<IEditorUIContextMenuFactory*, IEditorUIContextMenu**, ErrorStatus> Create;
        }
    }

    internal unsafe struct IEditorUIContextMenuAttacher
    {
        public Vtbl* vtbl;

        public struct Vtbl
        {
            /// <summary>
            /// Attaches a menu to the editor; the host answers its descriptor of the attached menu.
            /// </summary>
            public delegate* unmanaged[Cdecl]<IEditorUIContextMenuAttacher*, IEditorUIContextMenu*, nint*, ErrorStatus> Attach;
            /// <summary>
            /// Answers whether the host detached the menu of the descriptor.
            /// </summary>
            public delegate* unmanaged[Cdecl]<IEditorUIContextMenuAttacher*, nint, byte> Detach;
        }
    }

    internal unsafe struct ICustomOsnapManager
    {
        public Vtbl* vtbl;

        public struct Vtbl
        {
            public delegate* unmanaged[Cdecl]<ICustomOsnapManager*, ICustomOsnapMode*, ErrorStatus> AddMode;
            public delegate* unmanaged[Cdecl]<ICustomOsnapManager*, ICustomOsnapMode*, ErrorStatus> RemoveMode;
        }
    }

    internal unsafe struct ICustomOsnapModeFactory
    {
        public Vtbl* vtbl;

        public struct Vtbl
        {
            /// <summary>
            /// A mode is built from a glyph and an info, which IGiGlyphFactory and
            /// ICustomOsnapInfoFactory below can make, so those come first. The mode written here
            /// is the kind of pointer that AddMode and RemoveMode of ICustomOsnapManager take.
            /// </summary>
            public delegate* unmanaged[Cdecl]<ICustomOsnapModeFactory*, IGiGlyph*, ICustomOsnapInfo*, ICustomOsnapMode**, ErrorStatus> Create;
        }
    }

    internal unsafe struct IGiGlyphFactory
    {
        public Vtbl* vtbl;

        public struct Vtbl
        {
            public delegate* unmanaged[Cdecl]<IGiGlyphFactory*, IGiGlyph**, ErrorStatus> Create;
        }
    }

    internal unsafe struct ICustomOsnapInfoFactory
    {
        public Vtbl* vtbl;

        public struct Vtbl
        {
            public delegate* unmanaged[Cdecl]<ICustomOsnapInfoFactory*, ICustomOsnapInfo**, ErrorStatus> Create;
        }
    }

    internal unsafe struct ICadWindowManager
    {
        public Vtbl* vtbl;

        public struct Vtbl
        {
            /// <summary>
            /// The handle of the host's main window.
            /// </summary>
            public delegate* unmanaged[Cdecl]<ICadWindowManager*, nint> MainWindow;
        }
    }

    // Interfaces of the host's services and objects that the layer does not call through.
    internal struct IEditorUIContextMenu { }
    internal struct ICustomOsnapMode { }
    internal struct ICustomOsnapInfo { }
    internal struct IGiGlyph { }
    internal struct ICustomOsnapActivator { }
    internal struct IInputManager { }
    internal struct IJigFactory { }
    internal struct IJig { }
    internal struct IEntityToMeshConverter { }
    internal struct IEnvironmentVariablesManager { }
    internal struct IProtectionManager { }
    internal struct IGiContext { }
    internal struct IGiSubEntityTraits { }
    internal struct IGiViewport { }
    internal struct IGiWorldDraw { }
}
