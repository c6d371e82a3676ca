using System.Runtime.InteropServices;

namespace Native
{
    /// <summary>
    /// Size fixes the struct at 16 bytes so it matches the native layout.
    /// </summary>
    [global::System.Runtime.InteropServices.StructLayoutAttribute(global::System.Runtime.InteropServices.LayoutKind.Sequential, Size = 0x00000010)]
    [global::System.Runtime.CompilerServices.NativeCppClassAttribute()]
    internal struct CadDbEntityDelegates
    {
        /// <summary>
        /// Only 8 bytes declared; the Size attribute pads the remainder.
        /// </summary>
        private long data;
    }
}
