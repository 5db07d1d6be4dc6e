// Stand-in for the SMS provider's web API, which can't be reached from here: a small HTTP server on
// loopback that answers the add-in's calls from the accounts file beside it. The add-in reaches it
// through its Proxy Setting, so each request carries the provider's full URL.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

namespace Provider
{
    public class ProviderServer
    {
        private class Account
        {
            public string Name, Password, Id, Senders;
            public int Balance;
        }

        private readonly List<Account> Accounts = new List<Account>();
        private TcpListener Listener;

        /// <summary>Lines of name,password,id,senders,balance; lines starting with # are comments.</summary>
        public ProviderServer(string accountsFile)
        {
            foreach (string line in File.ReadAllLines(accountsFile).Where(l => l.Trim() != "" && !l.StartsWith("#")))
            {
                string[] f = line.Split(',');
                Accounts.Add(new Account { Name = f[0], Password = f[1], Id = f[2], Senders = f[3], Balance = int.Parse(f[4]) });
            }
        }

        /// <summary>Listens on 127.0.0.1 at the port (0 for a free one) and returns the port.</summary>
        public int Start(int port)
        {
            Listener = new TcpListener(IPAddress.Loopback, port);
            Listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
            return ((IPEndPoint)Listener.LocalEndpoint).Port;
        }

        public void Stop()
        {
            Listener.Stop();
        }

        private void Serve()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = Listener.AcceptTcpClient();
                }
                catch (SocketException)
                {
                    return;
                }
                using (client)
                {
                    NetworkStream stream = client.GetStream();
                    StreamReader reader = new StreamReader(stream);
                    string target = reader.ReadLine().Split(' ')[1];
                    while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                    string body = Answer(target);
                    byte[] content = Encoding.UTF8.GetBytes(body ?? "");
                    byte[] head = Encoding.ASCII.GetBytes((body == null ? "HTTP/1.0 404 Not Found" : "HTTP/1.0 200 OK")
                        + "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(content, 0, content.Length);
                }
            }
        }

        /// <summary>The answer to a request for the URL, or null for a page that is not there.</summary>
        public string Answer(string target)
        {
            int scheme = target.IndexOf("://");
            string path = scheme < 0 ? target : target.Substring(target.IndexOf('/', scheme + 3));
            int mark = path.IndexOf('?');
            NameValueCollection query = HttpUtility.ParseQueryString(mark < 0 ? "" : path.Substring(mark + 1));
            Account byName = Accounts.Find(a => a.Name == query["usr"] && a.Password == query["pwd"]);
            Account byId = Accounts.Find(a => a.Id == query["usr"] && a.Password == query["pwd"]);
            switch ((mark < 0 ? path : path.Substring(0, mark)).TrimStart('/'))
            {
                case "chkrt.php":
                    return byName == null ? "refused\r\n" : "user: " + byName.Id + "\r\n";
                case "chkrt2.php":
                    return byId == null ? "refused" : byId.Senders;
                case "crdbal.php":
                    return byId == null ? "refused" : byId.Balance.ToString();
                case "sndmsg.php":
                    if (byId == null)
                    {
                        return "refused: wrong user or password";
                    }
                    string text = query["msg"] ?? "";
                    // One credit for each 160 characters or part of them.
                    int credits = (text.Length + 159) / 160;
                    if (byId.Balance < credits)
                    {
                        return "refused: credit balance too low";
                    }
                    byId.Balance -= credits;
                    Console.WriteLine("sent from {0} to {1} at {2}: {3}", query["snd"], query["mob"], query["tim"], text);
                    return "sent";
                default:
                    return null;
            }
        }

        /// <summary>Provider.exe PORT [ACCOUNTS-FILE]</summary>
        public static void Main(string[] args)
        {
            string accounts = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "accounts.txt");
            int port = new ProviderServer(accounts).Start(int.Parse(args[0]));
            Console.WriteLine("provider stand-in listening on 127.0.0.1:" + port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
