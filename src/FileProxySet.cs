using System;
using System.Data;
using System.IO;

namespace SMS_ExcelAddIn
{
    /// <summary>
    /// FileProxySet class stores and retrieves the proxy setting, in the SMSExcel folder beside the
    /// sender list.
    /// </summary>
    class FileProxySet
    {
        private string Path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\SMSExcel\\ProxySet.Xml";

        /// <summary>
        /// Reads the saved setting; with nothing saved there is no proxy.
        /// </summary>
        public ProxySetParam readFile()
        {
            ProxySetParam param = new ProxySetParam();
            DataRow setObj = newSetting().NewRow();
            if (File.Exists(this.Path))
            {
                DataSet objDataSet = new DataSet();
                objDataSet.ReadXml(this.Path);
                setObj = objDataSet.Tables["Setting"].Rows[0];
            }
            param.setProxySetting(Convert.ToBoolean(setObj["UseProxy"]));
            param.setProxyIP(Convert.ToString(setObj["ProxyIP"]));
            param.setPort(Convert.ToInt32(setObj["Port"]));
            param.setUserName(Convert.ToString(setObj["UserName"]));
            param.setPassword(Convert.ToString(setObj["Password"]));
            return param;
        }

        /// <summary>
        /// Saves the setting; requests made after it go through it.
        /// </summary>
        public void writeFile(ProxySetParam param)
        {
            DataTable objDataTable = newSetting();
            objDataTable.Rows.Add(param.getProxySetting(), param.getProxyIP(), param.getPort(), param.getUserName(), param.getPassword());
            objDataTable.DataSet.WriteXml(this.Path, XmlWriteMode.WriteSchema);
        }

        private DataTable newSetting()
        {
            DataSet objDataSet = new DataSet("Proxy");
            DataTable objDataTable = objDataSet.Tables.Add("Setting");
            objDataTable.Columns.Add("UseProxy", typeof(bool)).DefaultValue = false;
            objDataTable.Columns.Add("ProxyIP", typeof(string)).DefaultValue = "";
            objDataTable.Columns.Add("Port", typeof(int)).DefaultValue = 0;
            objDataTable.Columns.Add("UserName", typeof(string)).DefaultValue = "";
            objDataTable.Columns.Add("Password", typeof(string)).DefaultValue = "";
            return objDataTable;
        }
    }
}
