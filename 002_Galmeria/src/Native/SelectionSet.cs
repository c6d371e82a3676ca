/*
 * Declares an opaque 32-byte value type laid out for a native C++ class.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Native
{
	[NativeCppClass]
	[StructLayout(LayoutKind.Sequential, Size = 32)]
	internal struct SelectionSet
	{
		/// <summary>
		/// Only eight bytes are named; the Size setting pads the struct to 32.
		/// </summary>
		private long data;
	}
}
