namespace Galmeria.CadInterop.CustomOsnapMode
{
    /// <summary>
    /// An add-in's own object snap mode.
    /// </summary>
    public interface ICustomOsnapMode
    {
    }

    public interface ICustomOsnapManager
    {
        void AddCustomOsnapMode(ICustomOsnapMode customOsnapMode);

        void RemoveCustomOsnapMode(ICustomOsnapMode customOsnapMode);
    }

    public interface ICustomOsnapActivator
    {
    }

    /// <summary>
    /// The host's mode made for an add-in's mode.
    /// </summary>
    internal sealed unsafe class CustomOsnapModeInternal
    {
        internal CustomOsnapModeInternal(Native.ICustomOsnapMode* customOsnapMode)
        {
            Guard.ThrowIf.Argument.IsNullPointer(customOsnapMode, nameof(customOsnapMode));
            NativeMode = customOsnapMode;
        }

        internal Native.ICustomOsnapMode* NativeMode { get; }
    }
}
