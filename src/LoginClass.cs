/*
 * Checks a user name and password against a remote HTTP service and returns the outcome as a bool.
 * On success, the user id, the credentials and a login flag of true are set on a UserClass, and a
 * second reply, fetched with that id, is passed to FileSenderList.writeOnLogin. On failure,
 * UserClass.Logout is called instead. A WebException from either request reaches the caller.
 */
using System;
using System.IO;
using System.Net;

namespace SMS_ExcelAddIn
{
    class LoginClass
    {
        public Boolean validateLogin(string Username, string Password)
        {  
          String userId = CheckUser(Username, Password);
          if(userId != null){
              UserClass user = new UserClass();
              user.setUserId(userId);
              user.setUserName(Username);
              user.setUserPassword(Password);
              user.setUserLogin(true);
            return true;
          }
          else
          {
              UserClass user = new UserClass();
              user.Logout();
              return false;
           }
        }
      
        private string CheckUser(string Username, string Password)
        {
            try
            {
                string reqUriRT = "http://api.msg-provider.example/chkrt.php?usr=" + Uri.EscapeDataString(Username ?? "") + "&pwd=" + Uri.EscapeDataString(Password ?? "");
                string strResult = new ProxySetClass().getResponse(reqUriRT);

                // A reply starting with "r" counts as refused and gives null. An empty reply makes
                // Substring throw ArgumentOutOfRangeException, which is not caught here.
                if (strResult.Substring(0, 1) != "r")
                {
                    // The id starts two characters after the first colon, and its last two
                    // characters are removed: "ok: 57xy" gives "57xy", then "57".
                    string usrId = strResult.Substring(strResult.IndexOf(':') + 2);
                    usrId = usrId.Remove(usrId.Length - 2);

                    try
                    {
                      string reqUri = "http://api.msg-provider.example/chkrt2.php?usr=" + usrId + "&pwd=" + Uri.EscapeDataString(Password ?? "");

                        strResult = new ProxySetClass().getResponse(reqUri);
                        FileSenderList fileSenderRef = new FileSenderList();
                        fileSenderRef.writeOnLogin(strResult);
                        return usrId;
                    }
                    catch (WebException we)
                    {
                        throw we;
                    }
                }
               return null;

            }
            catch (WebException we)
            {
                throw we;
            }
        }
    }
}
