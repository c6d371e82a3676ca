/*
 * Converts Windows error codes to the system's message text and throws them as WinAPIException.
 */
using System.Runtime.InteropServices;
using Galmeria.CadInterop.Exceptions;

internal static partial class WinErrorCode
{
    internal static string ToStringLastError()
    {
        // The last system error is read as an int and cast to uint to match ToString.
        return ToString((uint)Marshal.GetLastSystemError());
    }

    internal static void ThrowError(uint error)
    {
        throw new WinAPIException(ToString(error));
    }

    /// <summary>
    /// The system's text for an error code.
    /// </summary>
    internal static string ToString(uint error)
    {
        // Casting back to int keeps the same bits, so codes above int.MaxValue are passed through
        // as negative values.
        return Marshal.GetPInvokeErrorMessage((int)error);
    }

    internal static void ThrowLastError()
    {
        throw new WinAPIException(ToStringLastError());
    }
}
