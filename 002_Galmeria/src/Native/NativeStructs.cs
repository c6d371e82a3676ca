/*
 * Declares two opaque 16-byte structs with sequential layout and no accessible fields.
 */
using System.Runtime.InteropServices;

#pragma warning disable 1591
#pragma warning disable 1573
#pragma warning disable 8618

namespace Native
{
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct IWorkPoint
    {
        /// <summary>
        /// The explicit Size pads this 8-byte long out to 16 bytes.
        /// </summary>
        private long storage;
    }

    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct IWorkPlane
    {
        /// <summary>
        /// Same padding as IWorkPoint: this long fills only half of the 16 bytes.
        /// </summary>
        private long storage;
    }
}
#pragma warning restore 1591
#pragma warning restore 1573
#pragma warning restore 8618
