/*
 * Drives the archived label viewer end to end. Each test fills the archive folder and the
 * database, opens a viewer, works its controls and then checks what reached a loopback printer,
 * the printed folder, the fake render service, ExceptionLog or DorvoZo.log. xUnit creates a new
 * instance for each test, so the constructor resets the shared state and Dispose closes the forms
 * and listeners.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using System.Windows.Forms;
using DorvoZo.Foundation.Data;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DorvoZo.Tests
{
    /// <summary>
    /// Parallel runs are turned off because all the tests share one database file, the same
    /// folders, the log and the default web proxy.
    /// </summary>
    public class ViewerTests : IDisposable
    {
        private readonly string _archive = Path.Combine(frmViewer.AssemblyDirectory, "archive");
        private readonly string _printed = Path.Combine(frmViewer.AssemblyDirectory, "printed");
        private readonly ZPLDataContext _db = new ZPLDataContext();
        private readonly FakeRenderService _renderService = new FakeRenderService();
        private readonly List<Form> _forms = new List<Form>();

        public ViewerTests()
        {
            foreach (string folder in new[] { _archive, _printed })
            {
                // printed is cleared as well because the print stubs append to their files, and
                // output from earlier tests would otherwise stay in them.
                if (Directory.Exists(folder)) Directory.Delete(folder, true);
            }
            Directory.CreateDirectory(_archive);
            Sql("DELETE FROM Printers; DELETE FROM Settings; DELETE FROM ExceptionLog");
        }

        public void Dispose()
        {
            _forms.ForEach(f => f.Dispose());
            _renderService.Dispose();
            _db.Dispose();
        }

        private object Sql(string sql, params (string, object)[] parameters)
        {
            // ExecuteScalar returns the first column of the first row, or null when there is no
            // row.
            using (var command = _db.CreateCommand(sql, parameters)) return command.ExecuteScalar();
        }

        private void AddPrinter(string name, string address, int port, string type, bool isZpl) =>
            Sql("INSERT INTO Printers VALUES ($n, $a, $p, $t, $z)", ("$n", name), ("$a", address), ("$p", port), ("$t", type), ("$z", isZpl));

        private void Archive(string name, string content = "^XA^FO20,40^A0N,30,20^FDx^FS^XZ")
        {
            string path = Path.Combine(_archive, name);
            // Names that end in tif get a real 10 by 10 TIFF that can be loaded as an image; other
            // names get text, by default a small label whose numbers the scaling test traces.
            if (name.EndsWith("tif"))
            {
                using (var bitmap = new System.Drawing.Bitmap(10, 10)) bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Tiff);
            }
            else File.WriteAllText(path, content);
        }

        private frmViewer OpenViewer()
        {
            var viewer = new frmViewer(new ZPLDataContext());
            _forms.Add(viewer);
            viewer.Show();
            return viewer;
        }

        private static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        private static void Print(frmViewer viewer, string item)
        {
            // Setting SelectedItem raises the list's selection events, so btnPrint then acts on
            // this item.
            Find<ListBox>(viewer, "lstArchivedLabel").SelectedItem = item;
            Find<Button>(viewer, "btnPrint").PerformClick();
        }

        /// <summary>
        /// Runs action and closes each message box that it shows, returning their captions.
        /// </summary>
        private static List<string> ClosingMessageBoxes(Action action)
        {
            var captions = new List<string>();
            // A WinForms timer ticks on the UI thread, and a message box runs its own message
            // loop, so ticks still arrive while the box holds up action.
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    // Every open form other than a viewer is treated as a message box. ToList
                    // takes a copy first because closing a form removes it from OpenForms.
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => !(f is frmViewer)).ToList())
                    {
                        captions.Add(box.Text);
                        box.Close();
                    }
                };
                timer.Start();
                action();
            }
            return captions;
        }

        [Fact]
        public void ListsZplAndTifFilesSortedAndSelectsTheFirst()
        {
            Archive("B_2.zpl");
            Archive("A_1.tif");
            Archive("notes.txt");

            var list = Find<ListBox>(OpenViewer(), "lstArchivedLabel");

            Assert.Equal(new[] { "A_1.tif", "B_2.zpl" }, list.Items.Cast<string>());
            Assert.Equal(0, list.SelectedIndex);
        }

        [Fact]
        public async Task ReprintsZplScaledForThePrinterDpiWithTheOffsetOverTcp()
        {
            // A loopback listener on a free port plays the printer; ReadToEnd returns once the
            // sender closes the connection.
            var printer = new TcpListener(IPAddress.Loopback, 0);
            printer.Start();
            Task<string> received = Task.Run(() =>
            {
                using (var client = printer.AcceptTcpClient()) return new StreamReader(client.GetStream()).ReadToEnd();
            });
            AddPrinter("P1", "127.0.0.1", ((IPEndPoint)printer.LocalEndpoint).Port, "Zebra", true);
            // ScalingDpi 300 against the 200 dpi layout gives a factor of 1.5, so ^FO20,40 becomes
            // ^FO30,60 and ^A0N,30,20 becomes ^A0N,45,30. The offsets appear as ^LH10,20 after
            // ^XA.
            Sql("INSERT INTO Settings VALUES ('ScalingDpi', '300'), ('XPos', '10'), ('YPos', '20')");
            Archive("P1_1.zpl");

            Assert.Empty(ClosingMessageBoxes(() => Print(OpenViewer(), "P1_1.zpl")));

            Assert.Equal("^XA^LH10,20^FO30,60^A0N,45,30^FDx^FS^XZ", await received);
            printer.Stop();
        }

        [Fact]
        public void ReprintsToUsbZplPrintersAndTiffLabelsByPrinterType()
        {
            // The assertions expect the ZPL in printed/UsbZebra.zpl, which is named after the
            // printer type, and the TIFF page in printed/TiffPrinter/T1_1_1.png; with no settings
            // stored, the label arrives unscaled and without ^LH.
            AddPrinter("U1", "usb001", 9100, "UsbZebra", true);
            AddPrinter("T1", "127.0.0.1", 9100, "TiffPrinter", false);
            Archive("U1_1.zpl");
            Archive("T1_1.tif");
            var viewer = OpenViewer();

            Assert.Empty(ClosingMessageBoxes(() => Print(viewer, "U1_1.zpl")));
            Assert.Empty(ClosingMessageBoxes(() => Print(viewer, "T1_1.tif")));

            Assert.Equal("^XA^FO20,40^A0N,30,20^FDx^FS^XZ", File.ReadAllText(Path.Combine(_printed, "UsbZebra.zpl")));
            Assert.True(File.Exists(Path.Combine(_printed, "TiffPrinter", "T1_1_1.png")));
        }

        [Fact]
        public void ReprintErrorsAreShownAndABadFileNameIsLogged()
        {
            // NOPE_1.zpl names a printer that is not in Printers, and _1.zpl has an empty printer
            // part; each one shows a single box captioned Error.
            Archive("NOPE_1.zpl");
            Archive("_1.zpl");
            var viewer = OpenViewer();

            Assert.Equal(new[] { "Error" }, ClosingMessageBoxes(() => Print(viewer, "NOPE_1.zpl")));
            Assert.Equal(new[] { "Error" }, ClosingMessageBoxes(() => Print(viewer, "_1.zpl")));

            // Only the bad file name is expected in ExceptionLog; the missing printer is checked
            // as a warning in the file log.
            Assert.Equal("Invalid file name, file name must be in the format PRINTERNAME_UNIQUEID.zpl", Sql("SELECT Message FROM ExceptionLog WHERE Method = 'PrintFile'"));
            string log = File.ReadAllText(Path.Combine(frmViewer.AssemblyDirectory, "DorvoZo.log"));
            Assert.Contains("WARNING frmViewer.PrintFile: Printer 'NOPE' not found", log);
        }

        [Fact]
        public void PreviewsTheSelectedZplWithTheImageThatTheServiceRenders()
        {
            Archive("A_1.zpl", "^XA^FDpreview^FS^XZ");

            // Opening the viewer selects the first item, so its ZPL reaches the fake service as
            // the request body without any click.
            var picture = Find<PictureBox>(OpenViewer(), "picLabel");

            Assert.Equal("^XA^FDpreview^FS^XZ", _renderService.LastBody);
            Assert.Equal(new System.Drawing.Size(8, 12), picture.Image.Size);
        }

        [Fact]
        public void APreviewTheServiceRejectsOrCannotBeReachedLeavesNoImage()
        {
            Archive("A_1.tif");
            Archive("B_1.zpl", "no label");
            var viewer = OpenViewer();
            // Fail is set after the viewer opens, so only the later selection of B_1.zpl receives
            // the 400 reply.
            _renderService.Fail = true;

            Find<ListBox>(viewer, "lstArchivedLabel").SelectedItem = "B_1.zpl";

            Assert.Null(Find<PictureBox>(viewer, "picLabel").Image);

            // With the listener stopped the request cannot connect. Selecting A_1.tif first makes
            // the return to B_1.zpl a new selection.
            _renderService.Dispose();
            Find<ListBox>(viewer, "lstArchivedLabel").SelectedItem = "A_1.tif";
            Find<ListBox>(viewer, "lstArchivedLabel").SelectedItem = "B_1.zpl";

            Assert.Null(Find<PictureBox>(viewer, "picLabel").Image);
        }

        [Fact]
        public void DeletesTheSelectedLabelAndReloadsTheListAndShowsTheErrorWithNothingSelected()
        {
            Archive("A_1.zpl");
            Archive("B_1.zpl");
            var viewer = OpenViewer();
            var delete = Find<Button>(viewer, "btnDelete");

            // The first click deletes A_1.zpl, the item selected when the viewer opened, and the
            // list reloads to hold only B_1.zpl.
            Assert.Empty(ClosingMessageBoxes(delete.PerformClick));

            Assert.False(File.Exists(Path.Combine(_archive, "A_1.zpl")));
            Assert.Equal(new[] { "B_1.zpl" }, Find<ListBox>(viewer, "lstArchivedLabel").Items.Cast<string>());
            // The second click deletes B_1.zpl and leaves the list empty; the third click has
            // nothing selected and shows exactly one message box.
            Assert.Empty(ClosingMessageBoxes(delete.PerformClick));
            Assert.Single(ClosingMessageBoxes(delete.PerformClick));
        }
    }
}
