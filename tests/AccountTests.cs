using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Xunit;
using static SMS_ExcelAddIn.Tests.AddIn;

namespace SMS_ExcelAddIn.Tests
{
    public class AccountTests
    {
        /// <summary>
        /// The order matches the popup's controls as asserted at 158, so each bool array below
        /// reads Login, Send SMS, Credit Balance, Proxy Setting, Message Outbox, Logout.
        /// </summary>
        private static readonly string[] Items = { "Login", "Send SMS", "Credit Balance", "Proxy Setting", "Message Outbox", "Logout" };

        private static bool[] MenuEnabled()
        {
            return Items.Select(caption => Menu(caption).Enabled).ToArray();
        }

        [Fact]
        public void StartShowsOneSendSmsMenuWithOnlyLoginAndProxySettingEnabled()
        {
            Reset();
            // This loads the add-in a second time on the same App, after the load in AddIn's
            // static constructor, so Single fails if loading again left two popups.
            Load();
            CommandBarPopup popup = App.CommandBars.ActiveMenuBar.Controls.OfType<CommandBarPopup>().Single();
            Assert.Equal("Send SMS", popup.Caption);
            Assert.Equal(Items, popup.Controls.Select(c => c.Caption));
            Assert.Equal(new[] { true, false, false, true, false, false }, MenuEnabled());
        }

        [Fact]
        public void ProxySettingShowsWhatIsSavedAndSavesWhatIsEntered()
        {
            Reset();
            bool shown = false;
            var messages = Run(() => Menu("Proxy Setting").Execute(), form =>
            {
                shown = Find<CheckBox>(form, "chkUseProxy").Checked && Find<TextBox>(form, "txtAddress").Text == "127.0.0.1"
                    && Find<TextBox>(form, "txtPort").Text == Port.ToString();
                // "80a" is not a number, so this save must show the one message asserted at 179.
                // The later save must show no message box at all.
                Find<TextBox>(form, "txtPort").Text = "80a";
                Click(form, "btnSave");
                Find<TextBox>(form, "txtAddress").Text = "localhost";
                Find<TextBox>(form, "txtPort").Text = "3128";
                Find<TextBox>(form, "txtUserName").Text = "proxyuser";
                Click(form, "btnSave");
            });
            Assert.True(shown);
            Assert.Equal(new[] { "Enter Valid Number in Port Box" }, messages);
            ProxySetClass proxySet = new ProxySetClass();
            Assert.True(proxySet.checkProxy());
            WebProxy proxy = proxySet.getProxy();
            Assert.Equal(new Uri("http://localhost:3128/"), proxy.Address);
            Assert.Equal("proxyuser", ((NetworkCredential)proxy.Credentials).UserName);
        }

        [Fact]
        public void NothingSavedMeansNoProxy()
        {
            Reset();
            // Reset has just written ProxySet.Xml, so deleting it leaves no saved setting, and
            // checkProxy must answer false rather than throw.
            File.Delete(Folder + "/ProxySet.Xml");
            Assert.False(new ProxySetClass().checkProxy());
        }

        [Fact]
        public void LoginRefusesEmptyAndWrongPasswordsAndAFailedConnectionThenLogsIn()
        {
            Reset();
            var messages = Run(() => Menu("Login").Execute(), form =>
            {
                // The clicks are answered in order. A user name alone gives "Please Enter
                // Password", and a wrong password gives "Invalid User Name or Password".
                Find<TextBox>(form, "txtUserName").Text = "demo";
                Click(form, "btnLogin");
                Find<TextBox>(form, "txtPassword").Text = "wrong";
                Click(form, "btnLogin");
                // The saved proxy is rewritten while the form stays open, so the next click is
                // expected to use the dead port. Restoring Port before the fourth click lets the
                // login succeed with no further message.
                UseProxyPort(DeadPort());
                Find<TextBox>(form, "txtPassword").Text = "demo123";
                Click(form, "btnLogin");
                UseProxyPort(Port);
                Click(form, "btnLogin");
            });
            Assert.Equal(new[] { "Please Enter Password", "Invalid User Name or Password", "Internet Connection Failed" }, messages);
            UserClass usr = new UserClass();
            Assert.True(usr.getUserLogin());
            Assert.Equal("1001", usr.getUserId());
            Assert.Equal(new[] { "ACME", "ACME-Info" }, new FileSenderList().ReadData().Tables["List"].Rows.Cast<DataRow>().Select(r => r["DispName"]));
            Assert.Equal(new[] { false, true, true, true, true, true }, MenuEnabled());
        }

        [Fact]
        public void WrongPasswordLogsOutAndNoConnectionThrows()
        {
            Reset();
            Assert.True(new LoginClass().validateLogin("demo", "demo123"));
            // A wrong password after a good login returns false and also leaves the user logged
            // out, as the next line checks.
            Assert.False(new LoginClass().validateLogin("demo", "demo1234"));
            Assert.False(new UserClass().getUserLogin());
            UseProxyPort(DeadPort());
            // Called directly, a failed connection surfaces as a WebException. The Login form, by
            // contrast, shows it as "Internet Connection Failed".
            Assert.Throws<WebException>(() => new LoginClass().validateLogin("demo", "demo123"));
        }

        [Fact]
        public void CreditBalanceShowsTheProvidersAnswerOrTheConnectionFailure()
        {
            Reset();
            new LoginClass().validateLogin("small", "small123");
            string balance = null;
            Run(() => Menu("Credit Balance").Execute(), form =>
            {
                balance = Find<Label>(form, "lblBalance").Text;
                form.Close();
            });
            Assert.Equal(AddIn.Provider.Answer("/crdbal.php?usr=1002&pwd=small123"), balance);
            UseProxyPort(DeadPort());
            // The balance form is opened directly with the dead port in use, and answer closes it
            // once the failure message has been collected.
            var messages = Run(() => new GetCrdBalForm().ShowDialog(), form => form.Close());
            Assert.Equal(new[] { "Internet Connection Failed" }, messages);
        }

        [Fact]
        public void LogoutClearsTheUserAndResetsTheMenu()
        {
            Reset();
            Run(() => Menu("Login").Execute(), form =>
            {
                Find<TextBox>(form, "txtUserName").Text = "demo";
                Find<TextBox>(form, "txtPassword").Text = "demo123";
                Click(form, "btnLogin");
            });
            // Logout opens no form of its own, so only its message box is answered.
            var messages = Run(() => Menu("Logout").Execute());
            Assert.Equal(new[] { "User Succesfully Logged Out" }, messages);
            Assert.Null(new UserClass().getUserId());
            Assert.Equal(new[] { true, false, false, true, false, false }, MenuEnabled());
        }

        [Fact]
        public void InstallerRemovesTheSmsExcelFolder()
        {
            Reset();
            // Constructing the installer alone is expected to remove the folder. The next test's
            // Reset creates it again.
            new SMSInstaller();
            Assert.False(Directory.Exists(Folder));
        }
    }
}
