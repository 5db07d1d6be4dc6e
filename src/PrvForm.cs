/*
 * Previews a send. PrvFormData reads the active sheet with FileSMSData.cellValue and fillMessage,
 * so each grid row shows the mobile number and filled message that saveMsg would queue for that
 * sheet row. It must be called before the form is shown.
 */
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace SMS_ExcelAddIn
{
    /// <summary>
    /// PrvForm shows, before sending, the mobile number and the message of each row.
    /// </summary>
    public class PrvForm : Form
    {
        private System.ComponentModel.IContainer components;
        private DataGridView grdPreview;

        public PrvForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the preview from the active sheet, from the start row to the end row.
        /// </summary>
        public void PrvFormData(string pMessage, int pStartRow, int pEndRow, string pMobileColumn)
        {
            Excel.Worksheet xlWorksheet = (Excel.Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
            // Both ends of the range are included, and a start after the end adds nothing. For
            // example, 2 and 4 add three rows.
            for (int row = pStartRow; row <= pEndRow; row++)
            {
                this.grdPreview.Rows.Add(FileSMSData.cellValue(xlWorksheet, pMobileColumn, row), FileSMSData.fillMessage(xlWorksheet, pMessage, row));
            }
        }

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
            this.grdPreview = new DataGridView();
            this.SuspendLayout();
            // 
            // grdPreview
            // 
            this.grdPreview.AllowUserToAddRows = false;
            this.grdPreview.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.grdPreview.Columns.Add("Mobile", "Mobile Number");
            this.grdPreview.Columns.Add("Message", "Message");
            this.grdPreview.Dock = DockStyle.Fill;
            this.grdPreview.Name = "grdPreview";
            this.grdPreview.ReadOnly = true;
            // 
            // PrvForm
            // 
            this.ClientSize = new System.Drawing.Size(560, 300);
            this.Controls.Add(this.grdPreview);
            this.Name = "PrvForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Preview";
            this.ResumeLayout(false);
        }
    }
}
