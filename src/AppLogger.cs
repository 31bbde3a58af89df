using System;
using log4net;

/// <summary>
/// Writes the program's log through log4net (configured in Program.Main).
/// </summary>
internal static class AppLogger
{
    private static readonly ILog log = LogManager.GetLogger(typeof(AppLogger));

    public static void LogError(string message)
    {
        log.Error(message);
    }

    public static void LogError(string message, Exception ex)
    {
        log.Error(message, ex);
    }

    public static void LogInfo(string message)
    {
        log.Info(message);
    }
}
