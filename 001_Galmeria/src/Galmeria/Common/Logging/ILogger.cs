namespace Galmeria.Common.Logging
{
    public enum LogEventLevel
    {
        Verbose,
        Debug,
        Information,
        Warning,
        Error,
        Fatal
    }

    /// <summary>
    /// The logger that the host's managed side hands the layer.
    /// </summary>
    public interface ILogger
    {
        void Write(LogEventLevel level, string message);
    }

    public static class LoggerExtensions
    {
        public static void Information(this ILogger logger, string message)
        {
            logger.Write(LogEventLevel.Information, message);
        }
    }
}
