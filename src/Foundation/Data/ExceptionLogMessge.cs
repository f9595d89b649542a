using System;

namespace DorvoZo.Foundation.Data.Entity
{
    /// <summary>
    /// A row of the ExceptionLog table.
    /// </summary>
    public class ExceptionLogMessge
    {
        public DateTime ExceptionDate { get; set; }
        public string Message { get; set; }
        public string Method { get; set; }
        public string StackTrace { get; set; }
    }
}
