// Stand-in for Excel's window and the VSTO runtime: opens a sheet from a CSV file, loads the add-in
// as the runtime does and shows the sheet's cells under a menu bar made from the add-in's CommandBars.
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Excel = Microsoft.Office.Interop.Excel;

namespace ExcelHost
{
    public class Host : IServiceProvider, IHostItemProvider
    {
        private readonly Excel.Application App;

        private Host(Excel.Application app)
        {
            App = app;
        }

        /// <summary>Loads the add-in's class marked StartupObject and starts it, so that its Startup runs.</summary>
        public static IEntryPoint LoadAddIn(string assemblyPath, Excel.Application app)
        {
            Type type = Assembly.LoadFrom(assemblyPath).GetTypes().First(t => t.IsDefined(typeof(StartupObjectAttribute), false));
            IEntryPoint addIn = (IEntryPoint)Activator.CreateInstance(type);
            addIn.Initialize(new Host(app));
            addIn.InitializeDataBindings();
            addIn.FinishInitialization();
            return addIn;
        }

        public object GetService(Type serviceType)
        {
            return serviceType == typeof(IHostItemProvider) ? this : null;
        }

        public object GetHostObject(Type primaryType, string primaryCookie)
        {
            return App;
        }

        /// <summary>ExcelHost.exe ADDIN.dll SHEET.csv</summary>
        [STAThread]
        public static void Main(string[] args)
        {
            Excel.Worksheet sheet = Excel.Worksheet.FromCsv(args[1]);
            Excel.Application app = new Excel.Application(sheet);
            IEntryPoint addIn = LoadAddIn(args[0], app);
            Form window = new Form { Text = "Excel - " + args[1], Width = 800, Height = 500 };
            DataGridView grid = new DataGridView { Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, RowHeadersWidth = 60 };
            for (int col = 0; col < sheet.Rows.Max(r => r.Length); col++)
            {
                grid.Columns.Add("" + (char)('A' + col), "" + (char)('A' + col));
            }
            foreach (string[] cells in sheet.Rows)
            {
                grid.Rows[grid.Rows.Add(cells)].HeaderCell.Value = grid.Rows.Count.ToString();
            }
            MenuStrip menuStrip = new MenuStrip();
            foreach (CommandBarPopup popup in app.CommandBars.ActiveMenuBar.Controls.OfType<CommandBarPopup>())
            {
                ToolStripMenuItem menu = new ToolStripMenuItem(popup.Caption);
                foreach (CommandBarButton button in popup.Controls.OfType<CommandBarButton>())
                {
                    ToolStripMenuItem item = new ToolStripMenuItem(button.Caption);
                    // A modal form that ends by hiding leaves its owner disabled under Mono; by the
                    // time the click is handled every form that it opened has ended.
                    item.Click += delegate { button.Execute(); window.Enabled = true; };
                    menu.DropDownItems.Add(item);
                    menu.DropDownOpening += delegate { item.Enabled = button.Enabled; };
                }
                menuStrip.Items.Add(menu);
            }
            window.Controls.Add(grid);
            window.Controls.Add(menuStrip);
            window.MainMenuStrip = menuStrip;
            window.FormClosed += delegate { addIn.OnShutdown(); };
            Application.Run(window);
        }
    }
}
