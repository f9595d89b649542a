// Replaces the printer SDK's TiffPrinter. It stands in for the printer: each page that it would
// print is saved as a PNG in printed/<printerName>/ beside the program.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;

namespace SdkAPI.Core
{
    public class TiffPrinter
    {
        public void PrintTiffDocument(string fileName, string printerName, PrinterSettings settings)
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "printed", printerName);
            Directory.CreateDirectory(folder);
            using (Image image = Image.FromFile(fileName))
            {
                int pages = image.GetFrameCount(FrameDimension.Page);
                for (int page = 0; page < pages; page++)
                {
                    image.SelectActiveFrame(FrameDimension.Page, page);
                    image.Save(Path.Combine(folder, $"{Path.GetFileNameWithoutExtension(fileName)}_{page + 1}.png"), ImageFormat.Png);
                }
            }
        }
    }
}
