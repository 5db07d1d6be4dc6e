using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using ExcelHost;
using Microsoft.Office.Core;
using Provider;
using SMS_ExcelAddIn;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SMS_ExcelAddIn.Tests
{
    /// <summary>
    /// The add-in loaded by the host stand-in on the sample sheet, and the provider stand-in on a
    /// free loopback port. HOME is the test run's own folder, so the SMSExcel folder is too.
    /// </summary>
    public class AddIn
    {
        public static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly ProviderServer Provider = new ProviderServer(Path.Combine(Dir, "accounts.txt"));
        public static readonly int Port = Provider.Start(0);
        public static readonly Excel.Application App = new Excel.Application(Excel.Worksheet.FromCsv(Path.Combine(Dir, "sample.csv")));
        public static readonly string Folder = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "/SMSExcel";

        static AddIn()
        {
            Load();
        }

        public static void Load()
        {
            Host.LoadAddIn(Path.Combine(Dir, "SMS_ExcelAddIn.dll"), App);
        }

        /// <summary>Logged out, an empty outbox, and requests going to the provider stand-in.</summary>
        public static void Reset()
        {
            Directory.CreateDirectory(Folder);
            UseProxyPort(Port);
            new FileSMSData().removeOnLogin();
            new UserClass().Logout();
        }

        /// <summary>Saves the proxy setting 127.0.0.1 at the port.</summary>
        public static void UseProxyPort(int port)
        {
            ProxySetParam param = new ProxySetParam();
            param.setProxySetting(true);
            param.setProxyIP("127.0.0.1");
            param.setPort(port);
            param.setUserName("");
            param.setPassword("");
            new FileProxySet().writeFile(param);
        }

        /// <summary>A loopback port that nothing listens on.</summary>
        public static int DeadPort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public static CommandBarButton Menu(string caption)
        {
            CommandBarPopup popup = (CommandBarPopup)App.CommandBars.ActiveMenuBar.FindControl(MsoControlType.msoControlPopup, Type.Missing, "Send SMS", true, true);
            return popup.Controls.Cast<CommandBarButton>().Single(b => b.Caption == caption);
        }

        public static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        public static void Click(Form form, string button)
        {
            Find<Button>(form, button).PerformClick();
        }

        /// <summary>
        /// Runs a call that opens modal windows, as a user would answer them: each window of the
        /// add-in is handed to answer, and each message box gets the reply; their texts are returned.
        /// </summary>
        public static List<string> Run(Action call, Action<Form> answer = null, DialogResult reply = DialogResult.OK)
        {
            List<string> messages = new List<string>();
            Exception failed = null;
            HashSet<Form> seen = new HashSet<Form>();
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (form is WaitMessageForm_Send || !form.Visible || !seen.Add(form))
                    {
                        continue;
                    }
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (text != null)
                    {
                        messages.Add(((string)text.GetValue(form)).Trim());
                        form.DialogResult = reply;
                    }
                    else
                    {
                        // Posted, so that the timer goes on answering what this answer opens. A
                        // posted call's exception is not shown, so it closes the window and is kept.
                        form.BeginInvoke((Action)delegate
                        {
                            try
                            {
                                answer(form);
                            }
                            catch (Exception e)
                            {
                                failed = e;
                                form.Close();
                            }
                        });
                    }
                }
            };
            timer.Start();
            try
            {
                call();
            }
            finally
            {
                timer.Dispose();
            }
            Assert.Null(failed);
            return messages;
        }

        /// <summary>What the provider stand-in prints while the call runs.</summary>
        public static string Printed(Action call)
        {
            TextWriter console = Console.Out;
            StringWriter printed = new StringWriter();
            Console.SetOut(printed);
            try
            {
                call();
            }
            finally
            {
                Console.SetOut(console);
            }
            return printed.ToString();
        }
    }
}
