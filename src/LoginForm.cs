/*
 * Collects a user name and password, checks that both are filled in, then hands them to
 * LoginClass.validateLogin. A true result closes the form. A false result or a WebException shows
 * a message and leaves the form open for another try. Through AcceptButton and CancelButton, Enter
 * clicks Login and Escape clicks Cancel.
 */
using System;
using System.Net;
using System.Windows.Forms;

namespace SMS_ExcelAddIn
{
    /// <summary>
    /// LoginForm takes the user name and password and logs the user in through LoginClass.
    /// </summary>
    public class LoginForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Label lblUserName;
        private Label lblPassword;
        private TextBox txtUserName;
        private TextBox txtPassword;
        private Button btnLogin;
        private Button btnCancel;

        public LoginForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Closes the form once the user is logged in; a refusal is shown and the form stays.
        /// </summary>
        private void btnLogin_Click(object sender, EventArgs e)
        {
            // The user name is trimmed both here and when it is passed to validateLogin, so
            // surrounding spaces never count. The password is checked and sent untrimmed, so a
            // password made only of spaces passes this check.
            if (this.txtUserName.Text.Trim() == "")
            {
                MessageBox.Show("        Please Enter User Name        ", "Error Message");
            }
            else if (this.txtPassword.Text == "")
            {
                MessageBox.Show("        Please Enter Password        ", "Error Message");
            }
            else
            {
                // Only a WebException is caught here; any other exception from validateLogin
                // leaves the click handler uncaught.
                try
                {
                    LoginClass loginRef = new LoginClass();
                    if (loginRef.validateLogin(this.txtUserName.Text.Trim(), this.txtPassword.Text))
                    {
                        this.Close();
                    }
                    else
                    {
                        MessageBox.Show("        Invalid User Name or Password        ", "Login Status");
                    }
                }
                catch (WebException)
                {
                    MessageBox.Show("     Internet Connection Failed      ", "Internet Connection");
                }
            }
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
            this.lblUserName = new Label();
            this.lblPassword = new Label();
            this.txtUserName = new TextBox();
            this.txtPassword = new TextBox();
            this.btnLogin = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Location = new System.Drawing.Point(30, 33);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Text = "User Name";
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(30, 69);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Text = "Password";
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(120, 30);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(160, 20);
            this.txtUserName.TabIndex = 0;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(120, 66);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(160, 20);
            this.txtPassword.TabIndex = 1;
            // 
            // btnLogin
            // 
            this.btnLogin.Location = new System.Drawing.Point(75, 110);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(75, 23);
            this.btnLogin.TabIndex = 2;
            this.btnLogin.Text = "Login";
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(170, 110);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // LoginForm
            // 
            this.AcceptButton = this.btnLogin;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(320, 160);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "LoginForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Login";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
