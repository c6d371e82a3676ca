using System.Runtime.CompilerServices;
using Galmeria.CadInterop.Exceptions;

namespace Galmeria.CadInterop;

internal static partial class WinErrorCode
{
    /// <summary>
    /// Reads the thread's last Windows error, so it must be called right after the failing call,
    /// before anything else can overwrite that value.
    /// </summary>
    internal static string ToStringLastError()
    {
        var result = Module1.GetLastError();

        return ToString(result);
    }

    internal static void ThrowError(uint error)
    {
        var err = ToString(error);
        throw new WinAPIException(err);
    }

    internal static void ThrowLastError()
    {
        var err = ToStringLastError();

        throw new WinAPIException(err);
    }
}
