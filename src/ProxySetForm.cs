/*
 * Edits the proxy setting. On load it fills the controls from FileProxySet.readFile. Save checks
 * the port, copies the controls into a ProxySetParam and writes it with FileProxySet.writeFile
 * before closing. Cancel closes without writing anything.
 */
using System;
using System.Windows.Forms;

namespace SMS_ExcelAddIn
{
    /// <summary>
    /// ProxySetForm shows the saved proxy setting and saves what the user enters.
    /// </summary>
    public class ProxySetForm : Form
    {
        private System.ComponentModel.IContainer components;
        private CheckBox chkUseProxy;
        private Label lblAddress;
        private Label lblPort;
        private Label lblUserName;
        private Label lblPassword;
        private TextBox txtAddress;
        private TextBox txtPort;
        private TextBox txtUserName;
        private TextBox txtPassword;
        private Button btnSave;
        private Button btnCancel;

        public ProxySetForm()
        {
            InitializeComponent();
        }

        private void ProxySetForm_Load(object sender, EventArgs e)
        {
            // With no saved file, readFile returns the column defaults, so the form opens
            // unchecked, with empty boxes and a port of 0.
            ProxySetParam param = new FileProxySet().readFile();
            this.chkUseProxy.Checked = param.getProxySetting();
            this.txtAddress.Text = param.getProxyIP();
            this.txtPort.Text = param.getPort().ToString();
            this.txtUserName.Text = param.getUserName();
            this.txtPassword.Text = param.getPassword();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            int port;
            // After trimming, the port only has to parse as an int, so 0 and negative numbers
            // pass. On failure nothing is saved and the form stays open.
            if (!int.TryParse(this.txtPort.Text.Trim(), out port))
            {
                MessageBox.Show("        Enter Valid Number in Port Box        ", "Error Message");
                return;
            }
            ProxySetParam param = new ProxySetParam();
            param.setProxySetting(this.chkUseProxy.Checked);
            // Only the address is trimmed; the user name and password are stored as typed.
            param.setProxyIP(this.txtAddress.Text.Trim());
            param.setPort(port);
            param.setUserName(this.txtUserName.Text);
            param.setPassword(this.txtPassword.Text);
            new FileProxySet().writeFile(param);
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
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
            this.chkUseProxy = new CheckBox();
            this.lblAddress = new Label();
            this.lblPort = new Label();
            this.lblUserName = new Label();
            this.lblPassword = new Label();
            this.txtAddress = new TextBox();
            this.txtPort = new TextBox();
            this.txtUserName = new TextBox();
            this.txtPassword = new TextBox();
            this.btnSave = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // chkUseProxy
            // 
            this.chkUseProxy.AutoSize = true;
            this.chkUseProxy.Location = new System.Drawing.Point(30, 20);
            this.chkUseProxy.Name = "chkUseProxy";
            this.chkUseProxy.TabIndex = 0;
            this.chkUseProxy.Text = "Use Proxy";
            // 
            // lblAddress
            // 
            this.lblAddress.AutoSize = true;
            this.lblAddress.Location = new System.Drawing.Point(30, 57);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Text = "Address";
            // 
            // lblPort
            // 
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(30, 91);
            this.lblPort.Name = "lblPort";
            this.lblPort.Text = "Port";
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Location = new System.Drawing.Point(30, 125);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Text = "User Name";
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(30, 159);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Text = "Password";
            // 
            // txtAddress
            // 
            this.txtAddress.Location = new System.Drawing.Point(120, 54);
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new System.Drawing.Size(160, 20);
            this.txtAddress.TabIndex = 1;
            // 
            // txtPort
            // 
            this.txtPort.Location = new System.Drawing.Point(120, 88);
            this.txtPort.Name = "txtPort";
            this.txtPort.Size = new System.Drawing.Size(70, 20);
            this.txtPort.TabIndex = 2;
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(120, 122);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(160, 20);
            this.txtUserName.TabIndex = 3;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(120, 156);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(160, 20);
            this.txtPassword.TabIndex = 4;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(75, 200);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 23);
            this.btnSave.TabIndex = 5;
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(170, 200);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // ProxySetForm
            // 
            this.AcceptButton = this.btnSave;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(320, 250);
            this.Controls.Add(this.chkUseProxy);
            this.Controls.Add(this.lblAddress);
            this.Controls.Add(this.lblPort);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtAddress);
            this.Controls.Add(this.txtPort);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "ProxySetForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Proxy Setting";
            this.Load += new System.EventHandler(this.ProxySetForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
