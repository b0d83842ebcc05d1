/*
 * Writes a handled exception to the application log through Logger, at the level the caller gives
 * or Error by default.
 */
using Priritia.Common.Logging;

namespace Priritia.Common.Library.Exception
{
    /// <summary>
    /// Logs exceptions that are handled and not thrown on.
    /// </summary>
    public static class ExceptionExtension
    {
        public static void Handle(this global::System.Exception exception, Logger.Level level = Logger.Level.Error, string text = null)
        {
            // With text given, the message is that text, a line break, then the exception's full
            // ToString output.
            LogException(level, text == null ? exception.ToString() : text + global::System.Environment.NewLine + exception);
        }

        public static void LogException(Logger.Level level, string text)
        {
            Logger.AddLogMessage(level, text);
        }
    }
}
