/*
 * Holds the signed-in user's id, name, password and login flag in static fields. Every instance
 * therefore sees the same session: a setter called on one object changes what every other
 * instance's getters return. Logout resets all four at once, the strings to null and the flag to
 * false, so code that checks getUserLogin sees a signed-out user afterwards.
 */
namespace SMS_ExcelAddIn
{
    class UserClass
    {
        /// <summary>
        /// Static Variables to remain within the object 
        /// </summary>
        static string UserId;
        static string UserName;
        static string UserPassword;
        static bool UserLogin;


        public void setUserId(string pUserId)
        {
            UserId = pUserId;
        }

        public void setUserName(string pUserName)
        {
            UserName = pUserName;
        }

        public void setUserPassword(string pUserPassword)
        {
            UserPassword = pUserPassword;
        }

        public void setUserLogin(bool pUserLogin)
        {
            UserLogin = pUserLogin;
        }

        public string getUserId()
        {
            return UserId;
        }

        public string getUserName()
        {
            return UserName;
        }

        public string getUserPassword()
        {
            return UserPassword;
        }

        public bool getUserLogin()
        {
            return UserLogin;
        }
        /// <summary>
        /// Make the variables null while logout
        /// </summary>
        public void Logout()
        {
            UserId = null;
            UserName = null;
            UserPassword = null;
            UserLogin = false;
        }

    }
}
