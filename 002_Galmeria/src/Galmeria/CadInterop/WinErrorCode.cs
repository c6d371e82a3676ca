/*
 * Turns Windows error codes into WinAPIException messages, for a given code or for the thread's
 * last error read through Module1.
 */
using System.Runtime.CompilerServices;
using Galmeria.CadInterop.Exceptions;

namespace Galmeria.CadInterop;

internal static partial class WinErrorCode
{
    internal static string ToStringLastError()
    {
        return ToString(Module1.GetLastError());
    }

    internal static void ThrowError(uint error)
    {
        throw new WinAPIException(ToString(error));
    }

    internal static void ThrowLastError()
    {
        throw new WinAPIException(ToStringLastError());
    }
}
