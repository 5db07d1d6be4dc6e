/*
 * Shows the outbox read-only: on load the grid is bound to the Outbox table from
 * FileSMSData.ReadData, so the grid's columns come from that table.
 */
using System;
using System.Windows.Forms;

namespace SMS_ExcelAddIn
{
    /// <summary>
    /// MessageOutboxForm lists the messages waiting in the outbox.
    /// </summary>
    public class MessageOutboxForm : Form
    {
        private System.ComponentModel.IContainer components;
        private DataGridView grdOutbox;

        public MessageOutboxForm()
        {
            InitializeComponent();
        }

        private void MessageOutboxForm_Load(object sender, EventArgs e)
        {
            // When no outbox file is saved, ReadData builds an empty Outbox table, so the grid
            // then shows only its column headers.
            this.grdOutbox.DataSource = new FileSMSData().ReadData().Tables["Outbox"];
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
            this.grdOutbox = new DataGridView();
            this.SuspendLayout();
            // 
            // grdOutbox
            // 
            this.grdOutbox.AllowUserToAddRows = false;
            this.grdOutbox.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.grdOutbox.Dock = DockStyle.Fill;
            this.grdOutbox.Name = "grdOutbox";
            this.grdOutbox.ReadOnly = true;
            // 
            // MessageOutboxForm
            // 
            this.ClientSize = new System.Drawing.Size(640, 300);
            this.Controls.Add(this.grdOutbox);
            this.Name = "MessageOutboxForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Message Outbox";
            this.Load += new System.EventHandler(this.MessageOutboxForm_Load);
            this.ResumeLayout(false);
        }
    }
}
