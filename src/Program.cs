using System;
using System.Windows.Forms;
using DorvoZo.Foundation.Data;

namespace DorvoZo
{
    static class Program
    {
        /// <summary>
        /// No argument: the Archived Label Viewer. "printer NAME": the Printer Name dialog, whose
        /// returned values are written to standard output.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            if (args.Length == 2 && args[0] == "printer")
            {
                using (var dialog = new frmPrinterName { PrinterName = args[1] })
                {
                    dialog.ShowDialog();
                    Console.WriteLine($"PrinterName={dialog.PrinterName} IsZpl={dialog.IsZpl} IsDefault={dialog.IsDefault}");
                }
                return;
            }
            using (var dataContext = new ZPLDataContext())
            {
                Application.Run(new frmViewer(dataContext));
            }
        }
    }
}
