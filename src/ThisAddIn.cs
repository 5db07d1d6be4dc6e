/*
 * Puts a Send SMS popup menu on Excel's active menu bar when the add-in starts, and opens one
 * modal form for each menu item. Which items are enabled follows the login flag read from a
 * UserClass, and is refreshed after login and logout. After a successful login, any messages left
 * unsent are either sent or removed, as the user chooses. While they are sent, a wait dialog runs
 * on a second thread. The menu is found again by its tag, so each start replaces the one found
 * from before.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Tools.Excel;
using Microsoft.Office.Core;
using System.Net;
using System.Threading;


namespace SMS_ExcelAddIn
{
    public partial class ThisAddIn
    {

        /// <summary>
        /// Its getUserLogin result decides which menu items setMenuItemsStatus enables.
        /// </summary>
        private UserClass usr = new UserClass();
        /// <summary>
        /// removeMenubar searches for this tag, so changing it would leave menus tagged with the
        /// old value in place.
        /// </summary>
        private static String tag = "Send SMS";
        private static String sCaption = "Send SMS";

        /// <summary>
        /// These are kept in fields so the COM wrappers, and the Click handlers attached to them,
        /// stay alive. If only locals held them, they could be collected and the clicks would stop
        /// firing.
        /// </summary>
        private static CommandBar menuBar;
        private static CommandBarPopup menu;
        private static CommandBarButton menuItem_Login;
        private static CommandBarButton menuItem_Send;
        private static CommandBarButton menuItem_CreditBalance;
        private static CommandBarButton menuItem_ProxySetting;
        private static CommandBarButton menuItem_MessageOutbox;
        private static CommandBarButton menuItem_Logout;

        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            // The ExcelLocale1033Proxy wrapper makes Excel object-model calls through Application
            // run under the en-US locale.
            this.Application = (Microsoft.Office.Interop.Excel.Application)Microsoft.Office.Tools.Excel.ExcelLocale1033Proxy.Wrap(typeof(Microsoft.Office.Interop.Excel.Application), this.Application);
            // The add-in keeps its files in this folder, which the installer removes.
            System.IO.Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SMSExcel");
            // addMenuBar has to run first, because setMenuItemsStatus sets Enabled on the buttons
            // that it creates.
            addMenuBar();
            setMenuItemsStatus();
        }

        /// <summary>
        /// Adds the Send SMS menu to the active menu bar, in place of one left from before.
        /// </summary>
        private void addMenuBar()
        {
            // Removing the earlier menu first stops a duplicate Send SMS menu from appearing after
            // a restart.
            removeMenubar();
            menuBar = this.Application.CommandBars.ActiveMenuBar;
            // The final true is the Temporary argument, so the popup is not saved with the menu
            // bar.
            menu = (CommandBarPopup)menuBar.Controls.Add(MsoControlType.msoControlPopup, missing, missing, missing, true);
            menu.Caption = sCaption;
            menu.Tag = tag;
            menuItem_Login = addMenuItem("Login", menuItemLogin_Click);
            menuItem_Send = addMenuItem("Send SMS", menuItemSendSMS_Click);
            menuItem_CreditBalance = addMenuItem("Credit Balance", menuCreditBalance_Click);
            menuItem_ProxySetting = addMenuItem("Proxy Setting", menuItemProxySetting_Click);
            menuItem_MessageOutbox = addMenuItem("Message Outbox", menuItemMessageOutbox_Click);
            menuItem_Logout = addMenuItem("Logout", menuItemLogout_Click);
        }

        /// <summary>
        /// Appends to the static menu field, so menu must already be assigned. The buttons appear
        /// in the order the calls are made.
        /// </summary>
        private CommandBarButton addMenuItem(string caption, _CommandBarButtonEvents_ClickEventHandler handler)
        {
            CommandBarButton item = (CommandBarButton)menu.Controls.Add(MsoControlType.msoControlButton, missing, missing, missing, true);
            item.Caption = caption;
            item.Click += handler;
            return item;
        }

        private void setMenuItemsStatus()
        {
          // Login is enabled only when logged out, and the other items only when logged in. Proxy
          // Setting is never changed here, so it stays usable in both states.
          bool login = usr.getUserLogin();
          menuItem_Login.Enabled = !login;
          menuItem_Send.Enabled = login;
          menuItem_CreditBalance.Enabled = login;
          menuItem_MessageOutbox.Enabled = login;
          menuItem_Logout.Enabled = login;
        }

        private void startProcess()
        {
            WaitMessageForm_Send waitForm = new WaitMessageForm_Send();
            // ShowDialog blocks this worker thread until the form closes, and the Join calls in
            // the login handler wait for that.
            waitForm.ShowDialog();
        }

        private void menuItemLogin_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            LoginForm loginFrm = new LoginForm();
            loginFrm.ShowDialog();
            // Runs after LoginForm closes, so the menu reflects whatever login state the form left
            // behind.
            setMenuItemsStatus();
            FileSMSData fileSMSRef;
            if (usr.getUserLogin())
            {
                fileSMSRef = new FileSMSData();
                bool check = fileSMSRef.userHasUnSentData();
                if (check)
                {
                    // Yes sends the stored messages, and No removes them through removeOnLogin.
                    DialogResult answer = MessageBox.Show("      User has Some Messages in OutBox, System is sending it Now.       ", "User Message", MessageBoxButtons.YesNo);
                    if (answer == DialogResult.Yes)
                    {
                     Thread waitThread = null;
                        try
                        {
                            // The wait form runs on its own thread while sendMsg runs on the
                            // calling thread. endWait, followed by Join, makes sure the wait
                            // thread has finished before the method returns.
                            waitThread = new Thread(new ThreadStart(startProcess));
                            waitThread.Start();
                            SendMsgClass SendRef = new SendMsgClass();
                            SendRef.sendMsg();
                            WaitMessageForm_Send.endWait();
                            waitThread.Join();
                             
                        }
                        catch (WebException)
                        {
                            // Each catch repeats endWait and Join, so the wait dialog is closed
                            // before the error message is shown.
                            WaitMessageForm_Send.endWait();
                            waitThread.Join();
                            MessageBox.Show("     Internet Connection Failed      ", "Internet Connection");

                        }
                        catch (Exception)
                        {
                            WaitMessageForm_Send.endWait();
                            waitThread.Join();
                            MessageBox.Show("        Kindly Contact Admin, a system error has occured.        ", "System Error Message");

                        }
                     
                    }
                    else
                    {
                        fileSMSRef.removeOnLogin();
                    }
                }
            }
        }

        private void menuItemSendSMS_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            SendSMSForm sfms = new SendSMSForm();
            sfms.ShowDialog();
        }

        private void menuCreditBalance_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            GetCrdBalForm crdBalFrm = new GetCrdBalForm();
            crdBalFrm.ShowDialog(); 
         }

        private void menuItemProxySetting_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            ProxySetForm proxyFrm = new ProxySetForm();
            proxyFrm.ShowDialog();
        }

        private void menuItemMessageOutbox_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
            MessageOutboxForm outBoxFrm = new MessageOutboxForm();
            outBoxFrm.ShowDialog();
        }

        private void menuItemLogout_Click(CommandBarButton Ctrl, ref bool CancelDefault)
        {
           // Only the login state changes here. Unsent messages are handled at the next login.
           usr.Logout();
            setMenuItemsStatus();
            MessageBox.Show("      User Succesfully Logged Out       ", "Login Status");
        }

        private void removeMenubar()
        {
            try
            {
                // The arguments are Type, Id, Tag, Visible and Recursive, so the search covers
                // nested controls that are visible.
                CommandBarPopup oldMenu = (CommandBarPopup)this.Application.CommandBars.ActiveMenuBar.FindControl(Microsoft.Office.Core.MsoControlType.msoControlPopup, missing,
                    tag, true, true);
                
                if (oldMenu != null)
                {
                    oldMenu.Delete(true);
                }
            }
            catch (Exception ex)
            {
                // Errors are shown to the user rather than thrown, so startup still goes on to add
                // the menu.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Fills optional COM parameters that are left unspecified in the CommandBars calls.
        /// </summary>
        private object missing = System.Type.Missing;

        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
        }
    }
}
