namespace Native
{
    internal enum CommandType
    {
        Modal,
        Transparent,
        Session
    }

    internal unsafe struct ICadCommandManager
    {
        public Vtbl* vtbl;

        public struct Vtbl
        {
            /// <summary>
            /// Registers a command by name with the callback the host calls when the user types it.
            /// </summary>
            public delegate* unmanaged[Cdecl]<ICadCommandManager*, char*, CommandType, nint, ErrorStatus> AddCommand;
        }
    }
}
