using System;
using System.Data;
using System.IO;
using System.Text.RegularExpressions;
using Excel = Microsoft.Office.Interop.Excel;

namespace SMS_ExcelAddIn
{
    /// <summary>
    /// FileSMSData class holds the outbox: the messages waiting to be sent, one for each row of the
    /// sheet, kept in the SMSExcel folder beside the sender list.
    /// </summary>
    class FileSMSData
    {
        private string Path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SMSExcel\\SMSData.Xml";
        private string Message;
        private int StartRow;
        private int EndRow;
        private string MobileColumn;
        private string Sender;
        private string Time;

        public FileSMSData()
        {

        }

        /// <param name="pMessage">Text with #X# placeholders for the values of column X</param>
        /// <param name="pTime">Seconds since 1970 UTC at which to send, 0 for now</param>
        public FileSMSData(string pMessage, int pStartRow, int pEndRow, string pMobileColumn, string pSender, string pTime)
        {
            this.Message = pMessage;
            this.StartRow = pStartRow;
            this.EndRow = pEndRow;
            this.MobileColumn = pMobileColumn;
            this.Sender = pSender;
            this.Time = pTime;
        }

        /// <summary>
        /// Adds a message for each row of the active sheet from the start row to the end row.
        /// </summary>
        public void saveMsg()
        {
            DataSet objDataSet = ReadData();
            Excel.Worksheet xlWorksheet = (Excel.Worksheet)Globals.ThisAddIn.Application.ActiveSheet;
            for (int row = this.StartRow; row <= this.EndRow; row++)
            {
                objDataSet.Tables["Outbox"].Rows.Add(cellValue(xlWorksheet, this.MobileColumn, row),
                    fillMessage(xlWorksheet, this.Message, row), this.Sender, this.Time);
            }
            writeData(objDataSet);
        }

        /// <summary>
        /// The value of one cell as text, for example of column "C" in row 2.
        /// </summary>
        public static string cellValue(Excel.Worksheet pSheet, string pColumn, int pRow)
        {
            return Convert.ToString(pSheet.get_Range(pColumn + pRow, Type.Missing).Value2);
        }

        /// <summary>
        /// The message with each #X# placeholder filled with the value of column X in the row.
        /// </summary>
        public static string fillMessage(Excel.Worksheet pSheet, string pMessage, int pRow)
        {
            return Regex.Replace(pMessage, "#([A-Z])#", m => cellValue(pSheet, m.Groups[1].Value, pRow));
        }

        /// <summary>
        /// The outbox, with its Outbox table empty when nothing is saved.
        /// </summary>
        public DataSet ReadData()
        {
            DataSet objDataSet = new DataSet("SMS");
            if (File.Exists(this.Path))
            {
                objDataSet.ReadXml(this.Path);
                return objDataSet;
            }
            DataTable objDataTable = objDataSet.Tables.Add("Outbox");
            objDataTable.Columns.Add("Mobile", typeof(string));
            objDataTable.Columns.Add("Message", typeof(string));
            objDataTable.Columns.Add("Sender", typeof(string));
            objDataTable.Columns.Add("Time", typeof(string));
            return objDataSet;
        }

        public void writeData(DataSet objDataSet)
        {
            objDataSet.WriteXml(this.Path, XmlWriteMode.WriteSchema);
        }

        public bool userHasUnSentData()
        {
            return ReadData().Tables["Outbox"].Rows.Count > 0;
        }

        /// <summary>
        /// Empties the outbox when the user chooses not to send what it holds.
        /// </summary>
        public void removeOnLogin()
        {
            File.Delete(this.Path);
        }
    }
}
