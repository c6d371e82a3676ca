/*
 * Holds a process-wide native info provider pointer, set through SetNativeProvider after a
 * null-pointer check; each later call replaces it.
 */
using Galmeria.CadInterop.Objects.Primitives;
using Galmeria.Scaffolding;

internal static class UnknownExceptionInfoProvider
{
    internal static unsafe Native.IUnknownExceptionInfoProvider* s_nativeProvider;

    internal static unsafe void SetNativeProvider(
        Native.IUnknownExceptionInfoProvider* infoProvider)
    {
        Guard.ThrowIf.Argument.IsNullPointer(infoProvider, nameof(infoProvider));
        s_nativeProvider = infoProvider;
    }
}
