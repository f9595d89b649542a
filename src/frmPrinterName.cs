/*
 * Lets the user edit a printer name and two flags, ZPL and default, through three bound
 * properties. Values set on the properties before the form is shown are copied into the controls
 * on Load, and each edit writes straight back. As a result, the properties hold the latest entries
 * once the form closes. OK only closes the form and sets no DialogResult.
 */
using System;
using System.IO.Compression;
using System.Drawing.Imaging;

using System.Windows.Forms;
using DorvoZo.Foundation.Data;
using DorvoZo.Foundation.Data.Tables;
using DorvoZo.Foundation;
using DorvoZo.Foundation.Utility;

using SdkAPI.Core;
namespace DorvoZo
{
    public partial class frmPrinterName : Form
    {
        public frmPrinterName()
        {
            InitializeComponent();
        }
        public string PrinterName { get; set; }
        public bool IsZpl { get; set; }
        public bool IsDefault { get; set; }
        private void btnOk_Click(object sender, EventArgs e)
        {            
            this.Close();
        }

        private void txtPrinterName_TextChanged(object sender, EventArgs e)
        {
            PrinterName = txtPrinterName.Text;
        }

        private void frmPrinterName_Load(object sender, EventArgs e)
        {
            txtPrinterName.Text = PrinterName;
            chkZPL.Checked = IsZpl;
            chkDefault.Checked = IsDefault;
        }

        private void chkZPL_CheckedChanged(object sender, EventArgs e)
        {
            IsZpl = chkZPL.Checked;
        }

        private void chkDefault_CheckedChanged(object sender, EventArgs e)
        {
            IsDefault = chkDefault.Checked;
        }
    }
}
