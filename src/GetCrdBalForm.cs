/*
 * Shows the credit balance. On load it builds a request from the stored user id and password and
 * sends it through ProxySetClass.getResponse. The answer goes into a label, and OK closes the
 * form.
 */
using System;
using System.Net;
using System.Windows.Forms;

namespace SMS_ExcelAddIn
{
    /// <summary>
    /// GetCrdBalForm shows the logged-in user's credit balance as the provider gives it.
    /// </summary>
    public class GetCrdBalForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Label lblText;
        private Label lblBalance;
        private Button btnOk;

        public GetCrdBalForm()
        {
            InitializeComponent();
        }

        private void GetCrdBalForm_Load(object sender, EventArgs e)
        {
            try
            {
                UserClass usr = new UserClass();
                // Both credentials pass through Uri.EscapeDataString, so characters such as & or
                // spaces in them cannot split the query string.
                string reqUri = "http://api.msg-provider.example/crdbal.php?usr=" + Uri.EscapeDataString(usr.getUserId())
                    + "&pwd=" + Uri.EscapeDataString(usr.getUserPassword());
                // The answer is shown exactly as it arrives, without parsing. On a WebException
                // the label stays empty and only the message box appears, but the form still
                // opens.
                this.lblBalance.Text = new ProxySetClass().getResponse(reqUri);
            }
            catch (WebException)
            {
                MessageBox.Show("     Internet Connection Failed      ", "Internet Connection");
            }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.Close();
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
            this.lblText = new Label();
            this.lblBalance = new Label();
            this.btnOk = new Button();
            this.SuspendLayout();
            // 
            // lblText
            // 
            this.lblText.AutoSize = true;
            this.lblText.Location = new System.Drawing.Point(30, 30);
            this.lblText.Name = "lblText";
            this.lblText.Text = "Credit Balance:";
            // 
            // lblBalance
            // 
            this.lblBalance.AutoSize = true;
            this.lblBalance.Location = new System.Drawing.Point(140, 30);
            this.lblBalance.Name = "lblBalance";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(100, 70);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.Text = "OK";
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // GetCrdBalForm
            // 
            this.AcceptButton = this.btnOk;
            this.ClientSize = new System.Drawing.Size(280, 110);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.lblBalance);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "GetCrdBalForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Credit Balance";
            this.Load += new System.EventHandler(this.GetCrdBalForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
