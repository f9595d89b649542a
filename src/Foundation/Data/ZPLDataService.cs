/*
 * Looks up printers in the Printers table by name through the shared ZPLDataContext and maps one
 * row to a ZPLPrinter.
 */
using DorvoZo.Foundation.Data.Tables;

namespace DorvoZo.Foundation.Data
{
    public class ZPLDataService
    {
        private readonly ZPLDataContext _dataContext;

        public ZPLDataService(ZPLDataContext dataContext)
        {
            _dataContext = dataContext;
        }

        /// <summary>
        /// The printer of that name, else null.
        /// </summary>
        public ZPLPrinter GetPrinter(string name)
        {
            using (var command = _dataContext.CreateCommand("SELECT Name, Address, Port, PrinterType, IsZpl FROM Printers WHERE Name = $name", ("$name", name)))
            using (var reader = command.ExecuteReader())
            {
                // When no row matches, the result is null; when several rows share the name, only
                // the first one returned is read.
                if (!reader.Read())
                {
                    return null;
                }
                // The ordinals follow the SELECT list. Only PrinterType is checked for NULL, and
                // GetBoolean reads the stored integer so that any nonzero value means true.
                return new ZPLPrinter
                {
                    Name = reader.GetString(0),
                    Address = reader.GetString(1),
                    Port = reader.GetInt32(2),
                    PrinterType = reader.IsDBNull(3) ? null : reader.GetString(3),
                    IsZpl = reader.GetBoolean(4)
                };
            }
        }
    }
}
