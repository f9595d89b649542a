/*
 * Writes exception records as rows of the ExceptionLog table through the shared ZPLDataContext,
 * one INSERT per call.
 */
using DorvoZo.Foundation.Data.Entity;

namespace DorvoZo.Foundation.Data
{
    public class ExceptionLogService
    {
        private readonly ZPLDataContext _dataContext;

        public ExceptionLogService(ZPLDataContext dataContext)
        {
            _dataContext = dataContext;
        }

        /// <summary>
        /// Each property binds to its own named parameter, and a null Message, Method or StackTrace
        /// is stored as NULL because CreateCommand replaces null with DBNull.
        /// </summary>
        public void WriteExceptionLogMessage(ExceptionLogMessge message)
        {
            using (var command = _dataContext.CreateCommand(
                "INSERT INTO ExceptionLog (ExceptionDate, Message, Method, StackTrace) VALUES ($date, $message, $method, $stackTrace)",
                ("$date", message.ExceptionDate), ("$message", message.Message), ("$method", message.Method), ("$stackTrace", message.StackTrace)))
            {
                command.ExecuteNonQuery();
            }
        }
    }
}
