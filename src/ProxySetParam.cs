/*
 * Holds the proxy on/off flag, address, port, user name and password behind get/set pairs. Every
 * field is static, so all instances share one set of values: a value set through one object is
 * read back through any other. Until a setter runs, the getters return false, null or 0.
 */
using System;

namespace SMS_ExcelAddIn
{
    /// <summary>
    /// This Class is a Model Class with the parameters of the Proxy Object.
    /// </summary>
    class ProxySetParam
    {
        private static bool proxySetting;
        private static string proxyIP;
        private static int port;
        private static string userName;
        private static string password;

        public void setProxySetting(bool pProxySetting)
        {
            proxySetting = pProxySetting;
        }

        public void setProxyIP(string pProxyIP)
        {
            proxyIP = pProxyIP;
        }

        public void setPort(int pPort)
        {
            port = pPort;
        }

        public void setUserName(string pUserName)
        {
            userName = pUserName;
        }

        public void setPassword(string pPassword)
        {
            password = pPassword;
        }

        public bool getProxySetting()
        {
            return proxySetting;
        }

        public string getProxyIP()
        {
            return proxyIP;
        }

        public int getPort()
        {
            return port;
        }

        public string getUserName()
        {
            return userName;
        }

        public string getPassword()
        {
            return password;
        }
    }
}
