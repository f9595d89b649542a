/*
 * Appends timestamped lines to DorvoZo.log in the program folder through one shared instance.
 * Every level method funnels into Write, which adds the time, the level and Class.method before
 * the message, as in "WARNING frmViewer.PrintFile: Printer 'NOPE' not found".
 */
using System;
using System.IO;

namespace DorvoZo.Foundation.Utility
{
    /// <summary>
    /// Appends one line a call to DorvoZo.log beside the program.
    /// </summary>
    public class FileLogService
    {
        /// <summary>
        /// The private constructor makes this the only instance, so all callers share one lock and
        /// one path.
        /// </summary>
        public static FileLogService Instance { get; } = new FileLogService();

        private readonly object _lock = new object();
        private readonly string _logPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DorvoZo.log");

        private FileLogService() { }

        public void Debug(string message, string method, string className) => Write("DEBUG", message, method, className);
        public void Info(string message, string method, string className) => Write("INFO", message, method, className);
        public void Warning(string message, string method, string className) => Write("WARNING", message, method, className);
        public void Error(string message, string method, string className) => Write("ERROR", message, method, className);
        /// <summary>
        /// ex.ToString() carries the exception type, message and stack trace, so this entry can run
        /// over several lines.
        /// </summary>
        public void Error(Exception ex, string method, string className) => Write("ERROR", ex.ToString(), method, className);

        private void Write(string level, string message, string method, string className)
        {
            // The lock stops concurrent callers in this process from interleaving their appends.
            lock (_lock)
            {
                File.AppendAllText(_logPath, $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} {level} {className}.{method}: {message}{Environment.NewLine}");
            }
        }
    }
}
