using System;
using System.Data;

namespace SMS_ExcelAddIn
{
    class SendMsgClass
    {
        /// <summary>
        /// Sends each message of the outbox to the provider as the logged-in user. A message that
        /// the provider accepts leaves the outbox; the others stay for the next login. A refusal is
        /// thrown as an Exception with the provider's answer, a failed connection as a WebException.
        /// </summary>
        public void sendMsg()
        {
            UserClass usr = new UserClass();
            ProxySetClass proxySet = new ProxySetClass();
            FileSMSData fileSMSRef = new FileSMSData();
            DataSet objDataSet = fileSMSRef.ReadData();
            DataRowCollection outbox = objDataSet.Tables["Outbox"].Rows;
            try
            {
                while (outbox.Count > 0)
                {
                    DataRow msgObj = outbox[0];
                    string reqUri = "http://api.msg-provider.example/sndmsg.php?usr=" + Uri.EscapeDataString(usr.getUserId())
                        + "&pwd=" + Uri.EscapeDataString(usr.getUserPassword())
                        + "&snd=" + Uri.EscapeDataString(msgObj["Sender"].ToString())
                        + "&mob=" + Uri.EscapeDataString(msgObj["Mobile"].ToString())
                        + "&msg=" + Uri.EscapeDataString(msgObj["Message"].ToString())
                        + "&tim=" + Uri.EscapeDataString(msgObj["Time"].ToString());
                    string strResult = proxySet.getResponse(reqUri);
                    // As at login, an answer that starts with "r" refuses.
                    if (strResult.StartsWith("r"))
                    {
                        throw new Exception(strResult);
                    }
                    outbox.Remove(msgObj);
                }
            }
            finally
            {
                fileSMSRef.writeData(objDataSet);
            }
        }
    }
}
