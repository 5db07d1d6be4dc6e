using System;
using System.Data;
using System.IO;
using System.Xml;
using System.Windows.Forms;

namespace SMS_ExcelAddIn
{
    /// <summary>
    /// FileSenderList class hold the funtionalities to store and retrieve the sender values.
    /// </summary>
    class FileSenderList
    {
        /// <summary>
        /// The file sits in an SMSExcel folder under My Documents; the installer deletes that
        /// folder.
        /// </summary>
        private string Path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SMSExcel\\SenderList.Xml";
        public FileSenderList()
        {

        }

        /// <summary>
        /// Write the file onLogin from the response given by the server while user initiate login actions.
        /// </summary>
        /// <param name="data">Data with sender id's separated bt pipe symbol</param>
        public void writeOnLogin(string data)
        {
            DataSet objDataSet = new DataSet("Sender");
            DataTable objDataTable = new DataTable("List");
                objDataTable.Columns.Add("DispName", Type.GetType("System.String"));
            objDataSet.Tables.Add(objDataTable);
            // Newlines are stripped before splitting, so a trailing newline in the server reply
            // does not end up in the last sender name.
            data = data.Replace("\n", "");
            // Each pipe-separated part becomes one row, including empty ones; a trailing pipe adds
            // an empty sender.
            string[] SenderString = data.Split('|');
            int cntr = SenderString.Length;
            for (int i = 0; i < cntr; i++)
            {
                DataRow senObj = objDataSet.Tables["List"].NewRow();
                senObj["DispName"] = SenderString[i];                
                objDataTable.Rows.Add(senObj);
            }
            // The schema is written with the data so ReadData gets the List table and DispName
            // column back by name.
            objDataSet.WriteXml(this.Path, XmlWriteMode.WriteSchema);
        }

        /// <summary>
        /// Method to Read data and Sending using objectDataset.
        /// </summary>
        /// <returns>Returns the Values</returns>
        public DataSet ReadData()
        {
            DataSet objDataSet = new DataSet();
            // No schema is passed here; the tables come from the schema stored in the file.
            objDataSet.ReadXml(this.Path);
            return objDataSet;
            
        }

    }
}
