/*
 * Checks that the Printer Name dialog shows the values set on it before it opens, and that it
 * returns the user's edits through the same properties after OK is clicked.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DorvoZo.Tests
{
    public class PrinterNameTests
    {
        [Fact]
        public void ShowsTheCallersValuesAndHandsBackTheEditsAfterOk()
        {
            using (var dialog = new frmPrinterName { PrinterName = "P1", IsZpl = true, IsDefault = false })
            {
                // Show raises Load and creates the controls before the fields are read, as opening
                // the dialog for a user would.
                dialog.Show();
                // Passing true makes Find search nested containers, and Single fails the test
                // unless exactly one control has the name.
                var name = (TextBox)dialog.Controls.Find("txtPrinterName", true).Single();
                var zpl = (CheckBox)dialog.Controls.Find("chkZPL", true).Single();
                var isDefault = (CheckBox)dialog.Controls.Find("chkDefault", true).Single();
                Assert.Equal(("P1", true, false), (name.Text, zpl.Checked, isDefault.Checked));

                name.Text = "P2";
                zpl.Checked = false;
                isDefault.Checked = true;
                ((Button)dialog.Controls.Find("btnOk", true).Single()).PerformClick();

                Assert.Equal(("P2", false, true), (dialog.PrinterName, dialog.IsZpl, dialog.IsDefault));
            }
        }
    }
}
