namespace Galmeria.CadInterop.Services
{
    public interface ICadWindowManager
    {
        nint GetCadWindowHandler();
    }

    public interface IEnvironmentVariablesManager
    {
    }

    /// <summary>
    /// The host's licence check.
    /// </summary>
    public interface IProtectionManager
    {
    }

    /// <summary>
    /// The holder's updater of the host's main window.
    /// </summary>
    internal sealed class WindowUpdater
    {
    }
}
