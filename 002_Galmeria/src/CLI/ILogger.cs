namespace CLI
{
    /// <summary>
    /// The logger the host logs through; the layer's NativeLogger is one.
    /// </summary>
    internal unsafe struct ILogger
    {
        public Vtbl* vtbl;

        public enum LogLevel
        {
            Verbose,
            Debug,
            Information,
            Warning,
            Error,
            Fatal
        }

        public struct Vtbl
        {
            public delegate* unmanaged[Cdecl]<ILogger*, LogLevel, char*, void> Log;
        }
    }
}
