/*
 * Lists the ZPL and TIFF label files in an archive folder next to the executable, previews the
 * selected one, and reprints or deletes it. The constructor loads settings and services into
 * static fields, and the static PrintFile reads them, so a viewer must be constructed before any
 * reprint. Selecting an entry shows a TIFF directly or renders ZPL through ShowLabel. Print takes
 * the printer from the file name prefix and sends ZPL over USB, raw or TCP, or hands a TIFF to
 * TiffPrinter. Delete removes the file and reloads the list.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Net;
using System.Text;
using System.Threading;
using DorvoZo.Foundation;
using DorvoZo.Foundation.Data;
using DorvoZo.Foundation.Data.Entity;
using DorvoZo.Foundation.Utility;
using SdkAPI.Core;
using System.Drawing.Printing;
using DorvoZo.Foundation.Data.Tables;
using PrintController = SdkAPI.Core.PrintController;

namespace DorvoZo
{
    public partial class frmViewer : Form
    {
        /// <summary>
        /// CodeBase is a file URI whose path is escaped, so unescaping turns sequences such as %20
        /// back into spaces before the directory part is taken.
        /// </summary>
        public static string AssemblyDirectory
        {
            get
            {
                UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
                return Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path));
            }
        }
        /// <summary>
        /// These fields are static and are reassigned by every constructor call, so opening a
        /// second viewer replaces the services and settings used by all viewers.
        /// </summary>
        private static ZPLDataContext _dataContext;
        
        private static FileLogService _log => FileLogService.Instance;

        private static ZPLDataService _ZPLDataService;
        private static SettingService _SettingService;
        private static ExceptionLogService _ExceptionLogService;

        /// <summary>
        /// Setting values cached at construction; a change to the stored settings takes effect only
        /// when a new viewer is created.
        /// </summary>
        private static bool PrintUsingTCP;
        private static string XPos;
        private static string YPos;
        private static string archivePath; //path to archive folder, used to read archived zpl files for reprint
        private static int DpiSetting;
        public frmViewer(ZPLDataContext dataContext)
        {
            InitializeComponent();
            _log.Debug("frmViewer initializing", nameof(frmViewer), nameof(frmViewer));
            _dataContext = dataContext;
            _SettingService = new SettingService(dataContext);
            _ExceptionLogService = new ExceptionLogService(dataContext);
            _ZPLDataService = new ZPLDataService(dataContext);

            archivePath = Path.Combine(AssemblyDirectory, "archive");
            XPos = _SettingService.GetSetting(Constants.XPos,"");
            YPos = _SettingService.GetSetting(Constants.YPos,"");
            // A stored value that does not parse as a boolean or an integer makes the constructor
            // throw FormatException, so the form is never created.
            PrintUsingTCP = bool.Parse(_SettingService.GetSetting(Constants.PrintUsingTCP,"true"));
            DpiSetting = int.Parse(_SettingService.GetSetting(Constants.ScalingDpi, "0"));
            
            _log.Debug($"frmViewer initialized with archive path: {archivePath}", nameof(frmViewer), nameof(frmViewer));
        }
        private void frmViewer_Load(object sender, EventArgs e)
        {
            _log.Info("Archive viewer opened", nameof(frmViewer_Load), nameof(frmViewer));
            LoadFiles();
        }
        private void LoadFiles()
        {
            _log.Debug("Loading archived files", nameof(LoadFiles), nameof(frmViewer));
            lstArchivedLabel.Items.Clear();
            // Matching is a case-insensitive suffix test without the dot, and the list box is
            // Sorted, so names appear alphabetically. Only bare file names are stored; full paths
            // are rebuilt from archivePath wherever a file is used.
            var ArchivedFiles = Directory.GetFiles(archivePath).Where(f => f.ToLower().EndsWith("zpl") || f.ToLower().EndsWith("tif")).ToList();
            ArchivedFiles.ForEach(c => { lstArchivedLabel.Items.Add(Path.GetFileName(c)); });
            _log.Info($"Loaded {ArchivedFiles.Count} archived files", nameof(LoadFiles), nameof(frmViewer));
            if (lstArchivedLabel.Items.Count > 0)
            {
                // Setting the index raises SelectedIndexChanged, so the first file's preview loads
                // as soon as the list is filled.
                lstArchivedLabel.SelectedIndex = 0;
            }

        }
        private void btnPrint_Click(object sender, EventArgs e)
        {
            // With nothing selected, Print does nothing.
            if (lstArchivedLabel.SelectedItem == null)
            {
                return;
            }
            string fileName = lstArchivedLabel.SelectedItem.ToString();
            string fileToPrint = Path.Combine(archivePath, fileName);
            _log.Info($"User reprinting archived file: {fileName}", nameof(btnPrint_Click), nameof(frmViewer));
            PrintFile(fileToPrint);


        }
        private static void PrintFile(string FileFullName)
        {
            string fileName = Path.GetFileName(FileFullName);
            // The printer name is the text before the first underscore: "DOCK1_42.zpl" gives
            // "DOCK1". A name without an underscore, such as "abc.zpl", yields the whole name
            // "abc.zpl".
            string printerName = fileName.Split(new char[] { '_' }).FirstOrDefault();
            _log.Debug($"PrintFile called for archived file: {fileName}", nameof(PrintFile), nameof(frmViewer));
            try
            {
                // Split always returns at least one element, so this is empty only when the name
                // starts with an underscore. The exception thrown here is caught below, so it is
                // logged again and shown to the user.
                if (string.IsNullOrEmpty(printerName))
                {
                    var errMsg = "Invalid file name, file name must be in the format PRINTERNAME_UNIQUEID.zpl";
                    _log.Error(errMsg, nameof(PrintFile), nameof(frmViewer));
                    throw new Exception(errMsg);
                }
                ZPLPrinter printer = _ZPLDataService.GetPrinter(printerName);
                // An unknown printer is reported only by message box and file log, not written to
                // the exception log.
                if (printer == null)
                {
                    _log.Warning($"Printer '{printerName}' not found for archived file reprint", nameof(PrintFile), nameof(frmViewer));
                    MessageBox.Show($"No printer by the name {printerName} was found, aborting print job", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                _log.Debug($"Found printer: {printer.Name}, waiting before print...", nameof(PrintFile), nameof(frmViewer));
                // This blocks the calling UI thread for 1.5 seconds before the file is read and
                // sent.
                Thread.Sleep(1500);
                if (Path.GetExtension(FileFullName).EndsWith("zpl", StringComparison.OrdinalIgnoreCase))
                {
                    _log.Info($"Reprinting ZPL file: {fileName} to printer: {printer.Name}", nameof(PrintFile), nameof(frmViewer));
                    FileStream strem = File.OpenRead(FileFullName);
                    string content = "";
                    using (StreamReader strReader = new StreamReader(strem))
                    {
                        content = strReader.ReadToEnd();
                        strReader.Close();
                        strem.Close();
                    }
                    // Coordinates are scaled up from the base density: the 300 DPI setting
                    // multiplies by 1.5 and the 600 DPI setting by 3. Any other value sends the
                    // content unchanged.
                    switch (DpiSetting)
                    {
                        case (int)Enums.DpiSettings._300Dpi:
                            content = ZPLUtilities.ScaleZPL(content, 1.5f);
                            _log.Debug("Applied 300 DPI scaling", nameof(PrintFile), nameof(frmViewer));
                            break;
                        case (int)Enums.DpiSettings._600Dpi:
                            content = ZPLUtilities.ScaleZPL(content, 3f);
                            _log.Debug("Applied 600 DPI scaling", nameof(PrintFile), nameof(frmViewer));
                            break;
                        default:
                            break;
                    }
                    // USB is chosen only for a ZPL printer whose address starts with "usb" in any
                    // case, and it is addressed by PrinterType, not by Address. Otherwise
                    // PrintUsingTCP true uses SendZplOverRaw and false uses SendZplOverTcp, both
                    // with address and port. XPos and YPos come from settings.
                    if ((printer.IsZpl) && printer.Address.StartsWith("usb", StringComparison.OrdinalIgnoreCase))
                    {
                        PrintController.SendZplUSB(printer.PrinterType, content, XPos, YPos);
                    }
                    else if (PrintUsingTCP)
                    {
                        PrintController.SendZplOverRaw(printer.Address, content, printer.Port, XPos, YPos);
                    }
                    else
                    {
                        PrintController.SendZplOverTcp(printer.Address, content, printer.Port, XPos, YPos);
                    }
                    _log.Info($"Successfully reprinted ZPL file: {fileName}", nameof(PrintFile), nameof(frmViewer));
                }
                else
                {
                    // Any extension other than zpl reaches this branch; the list only offers names
                    // ending in tif or zpl.
                    _log.Info($"Reprinting TIFF file: {fileName}", nameof(PrintFile), nameof(frmViewer));
                    TiffPrinter tiffprinter = new TiffPrinter();                    
                    tiffprinter.PrintTiffDocument(FileFullName, printer.PrinterType, null);
                    _log.Info($"Successfully reprinted TIFF file: {fileName}", nameof(PrintFile), nameof(frmViewer));
                }
            }
            catch (Exception ex)
            {
                // Every failure in PrintFile, including the invalid-name case, goes to the file
                // log, the exception log table and a message box, so the reprint never throws to
                // the caller.
                _log.Error(ex, nameof(PrintFile), nameof(frmViewer));
                _ExceptionLogService.WriteExceptionLogMessage(new ExceptionLogMessge { ExceptionDate = DateTime.Now, Message = ex.Message, Method = "PrintFile", StackTrace = ex.StackTrace });
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void lstArchivedLabel_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstArchivedLabel.SelectedItem == null)
            {
                return;
            }
            // A TIFF is read into memory, as Image.FromFile would keep the file locked and stop its
            // deletion; the previous image is released and cleared before it is replaced.
            if (this.picLabel.Image != null)
            {
                picLabel.Image.Dispose();
                picLabel.Image = null;
            }
            string fileName = lstArchivedLabel.SelectedItem.ToString();
            var fileToShow = Path.Combine(archivePath, fileName);

            if (fileName.ToLower().EndsWith("tif"))
            {
                this.picLabel.Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(fileToShow)));
                return;
            }

            

            // The whole file is read as text. If rendering fails, the preview stays blank because
            // the previous image was already cleared.
            using (StreamReader reader = File.OpenText(fileToShow))
            {
                string zpl = reader.ReadToEnd();
                reader.Close();
                Image myimage = this.ShowLabel(zpl);
                if (myimage != null)
                {
                    this.picLabel.Image = myimage;
                }
            }
        }

        /// <summary>
        /// Posts the ZPL synchronously on the UI thread on every selection change. The density and
        /// label size in the URL are fixed and do not follow DpiSetting. A WebException on the
        /// request or the response returns null, so the caller assigns no image.
        /// </summary>
        private Image ShowLabel(string labelContent)
        {
            // ContentLength must match the bytes sent, so it is taken from the UTF-8 encoding, not
            // the string length; for example, "é" counts as two bytes.
            byte[] bytes = Encoding.UTF8.GetBytes(labelContent);
            HttpWebRequest httpWebRequest = WebRequest.CreateHttp("http://api.labelary.com/v1/printers/8dpmm/labels/4x6/0/");
            httpWebRequest.Method = "POST";
            httpWebRequest.ContentType = "application/x-www-form-urlencoded";
            httpWebRequest.ContentLength = bytes.Length;
            try
            {
                Stream requestStream = httpWebRequest.GetRequestStream();
                requestStream.Write(bytes, 0, bytes.Length);
                requestStream.Close();
                Stream responseStream = httpWebRequest.GetResponse().GetResponseStream();
                Image image = Image.FromStream(responseStream);
                responseStream.Close();
                return image;
            }
            catch (WebException ex)
            {
                _log.Warning($"Label preview failed: {ex.Status}", nameof(ShowLabel), nameof(frmViewer));
                return null;
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {

                // The path is rebuilt from the displayed name. After deletion, LoadFiles refills
                // the list and reselects the first entry, which refreshes the preview.
                string fileName = lstArchivedLabel.SelectedItem.ToString();
                var fileToDelete = Path.Combine(archivePath, fileName);
                _log.Info($"User deleting archived file: {fileName}", nameof(btnDelete_Click), nameof(frmViewer));
                File.Delete(fileToDelete);
                _log.Debug($"Deleted file: {fileName}", nameof(btnDelete_Click), nameof(frmViewer));
                LoadFiles();
            }
            catch (Exception ex)
            {
                // A failure here, such as a file that cannot be deleted, is shown and logged to
                // file but not written to the exception log table.
                _log.Error(ex, nameof(btnDelete_Click), nameof(frmViewer));
                MessageBox.Show(ex.Message);
            }
        }
    }
}
