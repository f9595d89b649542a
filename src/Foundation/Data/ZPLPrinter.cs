namespace DorvoZo.Foundation.Data.Tables
{
    /// <summary>
    /// A row of the Printers table.
    /// </summary>
    public class ZPLPrinter
    {
        public string Name { get; set; }
        public string Address { get; set; }
        public int Port { get; set; }
        public string PrinterType { get; set; }
        public bool IsZpl { get; set; }
    }
}
