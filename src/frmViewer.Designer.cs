namespace DorvoZo
{
    partial class frmViewer
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.picLabel = new System.Windows.Forms.PictureBox();
            this.lstArchivedLabel = new System.Windows.Forms.ListBox();
            this.btnPrint = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.picLabel)).BeginInit();
            this.SuspendLayout();
            // 
            // picLabel
            // 
            this.picLabel.Location = new System.Drawing.Point(318, 12);
            this.picLabel.Name = "picLabel";
            this.picLabel.Size = new System.Drawing.Size(348, 394);
            this.picLabel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picLabel.TabIndex = 0;
            this.picLabel.TabStop = false;
            // 
            // lstArchivedLabel
            // 
            this.lstArchivedLabel.FormattingEnabled = true;
            this.lstArchivedLabel.Location = new System.Drawing.Point(12, 12);
            this.lstArchivedLabel.Name = "lstArchivedLabel";
            this.lstArchivedLabel.Size = new System.Drawing.Size(290, 394);
            this.lstArchivedLabel.Sorted = true;
            this.lstArchivedLabel.TabIndex = 1;
            this.lstArchivedLabel.SelectedIndexChanged += new System.EventHandler(this.lstArchivedLabel_SelectedIndexChanged);
            // 
            // btnPrint
            // 
            this.btnPrint.Location = new System.Drawing.Point(227, 415);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(75, 23);
            this.btnPrint.TabIndex = 2;
            this.btnPrint.Text = "Print";
            this.btnPrint.UseVisualStyleBackColor = true;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(12, 415);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 23);
            this.btnDelete.TabIndex = 3;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(591, 415);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 4;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // frmViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(678, 450);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnPrint);
            this.Controls.Add(this.lstArchivedLabel);
            this.Controls.Add(this.picLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmViewer";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Archived Label Viewer";
            this.Load += new System.EventHandler(this.frmViewer_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picLabel)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox picLabel;
        private System.Windows.Forms.ListBox lstArchivedLabel;
        private System.Windows.Forms.Button btnPrint;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Button btnClose;
    }
}
