// Stand-in for Excel, Office and the VSTO runtime, which host the add-in on Windows and can't run
// here: only the types and members that the add-in calls, in the namespaces that it names.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.VisualStudio.Tools.Applications.Runtime;

namespace Microsoft.Office.Core
{
    public enum MsoControlType { msoControlButton = 1, msoControlPopup = 10 }

    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

    public class CommandBars
    {
        public CommandBar ActiveMenuBar { get; } = new CommandBar();
    }

    public class CommandBar
    {
        public CommandBarControls Controls { get; } = new CommandBarControls();

        /// <summary>The first control with the tag (and the type, unless Missing), searched in popups too when Recursive.</summary>
        public CommandBarControl FindControl(object Type, object Id, object Tag, object Visible, object Recursive)
        {
            return Controls.Find(Type, Tag, Recursive is bool && (bool)Recursive);
        }
    }

    public class CommandBarControls : List<CommandBarControl>
    {
        public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary)
        {
            CommandBarControl control = (MsoControlType)Type == MsoControlType.msoControlPopup ? new CommandBarPopup() : (CommandBarControl)new CommandBarButton();
            control.Parent = this;
            base.Add(control);
            return control;
        }

        internal CommandBarControl Find(object Type, object Tag, bool Recursive)
        {
            foreach (CommandBarControl control in this)
            {
                bool typeFits = Type == System.Type.Missing || (MsoControlType)Type == (control is CommandBarPopup ? MsoControlType.msoControlPopup : MsoControlType.msoControlButton);
                if (typeFits && Equals(control.Tag, Tag))
                {
                    return control;
                }
                CommandBarControl found = Recursive && control is CommandBarPopup ? ((CommandBarPopup)control).Controls.Find(Type, Tag, true) : null;
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class CommandBarControl
    {
        internal CommandBarControls Parent;
        public string Caption { get; set; }
        public string Tag { get; set; }
        public bool Enabled { get; set; } = true;

        public void Delete(object Temporary)
        {
            Parent.Remove(this);
        }
    }

    public class CommandBarPopup : CommandBarControl
    {
        public CommandBarControls Controls { get; } = new CommandBarControls();
    }

    public class CommandBarButton : CommandBarControl
    {
        public event _CommandBarButtonEvents_ClickEventHandler Click;

        /// <summary>What a click on the button does in the host: its Click handlers run.</summary>
        public void Execute()
        {
            bool cancelDefault = false;
            Click?.Invoke(this, ref cancelDefault);
        }
    }
}

namespace Microsoft.Office.Interop.Excel
{
    public enum XlDirection { xlToRight = -4161 }

    public class Application
    {
        public Application(Worksheet sheet)
        {
            ActiveSheet = sheet;
        }

        public object ActiveSheet { get; }
        public Microsoft.Office.Core.CommandBars CommandBars { get; } = new Microsoft.Office.Core.CommandBars();
    }

    public class Worksheet
    {
        internal readonly List<string[]> Rows;

        public Worksheet(List<string[]> rows)
        {
            Rows = rows;
        }

        /// <summary>A sheet from a CSV file: one row a line, cells split at commas.</summary>
        public static Worksheet FromCsv(string path)
        {
            return new Worksheet(File.ReadAllLines(path).Select(line => line.Split(',')).ToList());
        }

        /// <summary>The range of one cell ("C2", or a Range), or from Cell1 to Cell2.</summary>
        public Range get_Range(object Cell1, object Cell2)
        {
            Range first = Cell1 as Range ?? Cell((string)Cell1);
            Range last = Cell2 == Type.Missing ? first : Cell2 as Range ?? Cell((string)Cell2);
            return new Range(this, first.Row1, first.Col1, last.Row2, last.Col2);
        }

        private Range Cell(string address)
        {
            int digits = address.IndexOfAny("0123456789".ToCharArray());
            int col = address.Substring(0, digits).ToUpper().Aggregate(0, (n, c) => n * 26 + c - 'A' + 1);
            int row = int.Parse(address.Substring(digits));
            return new Range(this, row, col, row, col);
        }

        internal string Value(int row, int col)
        {
            return row <= Rows.Count && col <= Rows[row - 1].Length ? Rows[row - 1][col - 1] : "";
        }
    }

    /// <summary>A block of cells, rows and columns counted from 1.</summary>
    public class Range
    {
        private readonly Worksheet Sheet;
        internal readonly int Row1, Col1, Row2, Col2;

        internal Range(Worksheet sheet, int row1, int col1, int row2, int col2)
        {
            Sheet = sheet;
            Row1 = row1; Col1 = col1; Row2 = row2; Col2 = col2;
        }

        /// <summary>Addresses are taken as the sheet's; the add-in asks only from ranges that start at A1.</summary>
        public Range get_Range(object Cell1, object Cell2)
        {
            return Sheet.get_Range(Cell1, Cell2);
        }

        /// <summary>The last filled cell to the right of the first cell before an empty one.</summary>
        public Range get_End(XlDirection Direction)
        {
            int col = Col1;
            while (Sheet.Value(Row1, col + 1) != "")
            {
                col++;
            }
            return new Range(Sheet, Row1, col, Row1, col);
        }

        /// <summary>The range's first row: one cell for each column.</summary>
        public Range Columns => new Range(Sheet, Row1, Col1, Row1, Col2);

        public int Count => (Row2 - Row1 + 1) * (Col2 - Col1 + 1);

        /// <summary>The first cell's value; null when it is empty, as Excel gives it.</summary>
        public object Value2 => Sheet.Value(Row1, Col1) == "" ? null : Sheet.Value(Row1, Col1);
    }
}

namespace Microsoft.VisualStudio.Tools.Applications.Runtime
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class StartupObjectAttribute : Attribute
    {
        public StartupObjectAttribute(int index) { }
    }

    /// <summary>How the host starts and ends the add-in.</summary>
    public interface IEntryPoint
    {
        void Initialize(IServiceProvider hostContext);
        void InitializeDataBindings();
        void FinishInitialization();
        void OnShutdown();
    }

    /// <summary>Hands the add-in the host's objects, such as the "Application".</summary>
    public interface IHostItemProvider
    {
        object GetHostObject(Type primaryType, string primaryCookie);
    }
}

namespace Microsoft.VisualStudio.Tools.Office
{
    public interface IOfficeEntryPoint { }
}

namespace Microsoft.Office.Tools
{
    /// <summary>Cached data of a document; the stand-in host keeps none, so an add-in's DataHost is null.</summary>
    public interface ICachedDataHost
    {
        bool IsCacheInitialized { get; }
        void FillCachedData(object hostItem);
        void StartCaching(object hostItem, string memberName);
        void StopCaching(object hostItem, string memberName);
        bool IsCached(object hostItem, string memberName);
        bool NeedsFill(object hostItem, string memberName);
    }

    public class AddIn : IEntryPoint
    {
        protected AddIn(string primaryCookie, string identifier) { }

        public event EventHandler Startup;
        public event EventHandler Shutdown;

        protected IServiceProvider HostContext { get; private set; }
        protected object ItemProvider { get; private set; }
        protected ICachedDataHost DataHost => null;

        protected T GetHostItem<T>(Type primaryType, string primaryCookie)
        {
            return (T)((IHostItemProvider)ItemProvider).GetHostObject(primaryType, primaryCookie);
        }

        public void BeginInit() { }
        public void EndInit() { }
        protected virtual void Initialize() { }
        protected virtual void InitializeDataBindings() { }
        protected virtual void FinishInitialization() { }

        protected virtual void OnStartup()
        {
            Startup?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnShutdown()
        {
            Shutdown?.Invoke(this, EventArgs.Empty);
        }

        void IEntryPoint.Initialize(IServiceProvider hostContext)
        {
            HostContext = hostContext;
            ItemProvider = hostContext.GetService(typeof(IHostItemProvider));
            Initialize();
        }

        void IEntryPoint.InitializeDataBindings() { InitializeDataBindings(); }
        void IEntryPoint.FinishInitialization() { FinishInitialization(); }
        void IEntryPoint.OnShutdown() { OnShutdown(); }
    }

    public class CustomTaskPaneCollection : IDisposable
    {
        public CustomTaskPaneCollection(IHostItemProvider hostItemProvider, IServiceProvider hostContext, string primaryCookie, object container, string identifier) { }

        public void BeginInit() { }
        public void EndInit() { }
        public void Dispose() { }
    }
}

namespace Microsoft.Office.Tools.Excel
{
    public static class ExcelLocale1033Proxy
    {
        /// <summary>The stand-in host has one locale, so its objects need no wrapping.</summary>
        public static object Wrap(Type type, object instance)
        {
            return instance;
        }
    }
}
