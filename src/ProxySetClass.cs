/*
 * Fetches a URL's body as text for the rest of the add-in, going through a proxy only when the
 * stored proxy settings ask for one. The constructor loads those settings once through
 * FileProxySet. getResponse reads checkProxy and, when it is on, getProxy, to build the request.
 */
using System.IO;
using System.Net;

namespace SMS_ExcelAddIn
{
    class ProxySetClass
    {
        ProxySetParam Param;
        public ProxySetClass()
        {
            FileProxySet objFile = new FileProxySet();
            // ProxySetParam keeps its values in static fields, so these getters return whatever
            // any instance last set.
            Param = objFile.readFile();
        }

        public WebProxy getProxy()
        {
            // The proxy address and port are sent together with the saved user name and password
            // as network credentials.
            WebProxy objProxy = new WebProxy(this.Param.getProxyIP(),this.Param.getPort());
            NetworkCredential objNetCred = new NetworkCredential(Param.getUserName(), Param.getPassword());

            objProxy.Credentials = objNetCred;
            return objProxy;
        }

        public bool checkProxy()
        {
            return this.Param.getProxySetting();
        }

        /// <summary>
        /// Asks the provider for the URL, through the proxy when one is set, and returns its answer.
        /// </summary>
        public string getResponse(string reqUri)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(reqUri);
            if (checkProxy())
            {
                request.Proxy = getProxy();
            }
            // A request that gets no answer within 5 seconds throws a WebException, which callers
            // such as btnsend_Click catch.
            request.Timeout = 5000; //msec
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            // The whole body is read into one string before the stream and the response are
            // closed.
            StreamReader sr = new StreamReader(response.GetResponseStream());
            string strResult = sr.ReadToEnd();
            sr.Close();
            response.Close();
            return strResult;
        }
    }
}
