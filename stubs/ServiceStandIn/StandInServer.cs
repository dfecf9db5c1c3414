// Stand-in for the program's web servers, on 127.0.0.1: one HttpListener answers the licence server
// (it always refuses), the runtime lookups (this caller's country and address, parameter files), the
// offer service (one recommended product, /offer), the link pages and the signature database update;
// the plan-price and notification services are WCF hosts at /plan and /notify of the stand-in's own
// contracts, which match the program's client.
// Its answers come from StandInData/.
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Text;

namespace ServiceStandIn
{
    public sealed class StandInServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly List<ServiceHost> hosts = new List<ServiceHost>();
        private readonly int port;
        private readonly string data;
        private readonly string logPath;
        private readonly List<KeyValuePair<string, string>> entries;

        /// <summary>
        /// StandInData in the folder the program (or test) runs from.
        /// </summary>
        public static string DefaultDataFolder
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "StandInData"); }
        }

        /// <summary>
        /// A server on the port, answering from the data folder; the notification calls go to logPath (default: notify.log there).
        /// </summary>
        public StandInServer(int port, string dataFolder, string logPath = null)
        {
            this.port = port;
            this.data = dataFolder;
            this.logPath = logPath ?? Path.Combine(dataFolder, "notify.log");
            // "name=value" lines; a name may come more than once (signature rows).
            this.entries = File.ReadAllLines(Path.Combine(dataFolder, "standin.txt"))
                .Where(line => line.Contains("=") && !line.StartsWith("#"))
                .Select(line => new KeyValuePair<string, string>(line.Substring(0, line.IndexOf('=')), line.Substring(line.IndexOf('=') + 1)))
                .ToList();
        }

        public void Start()
        {
            this.listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", this.port));
            this.listener.Start();
            this.listener.BeginGetContext(this.OnRequest, null);
            this.Host(new PlanPriceService(Path.Combine(this.data, "plans.xml")), typeof(IProductPrice), "plan");
            this.Host(new NotifyService(this.logPath), typeof(INotify), "notify");
        }

        private void Host(object service, Type contract, string path)
        {
            ServiceHost host = new ServiceHost(service, new Uri(string.Format("http://127.0.0.1:{0}/{1}", this.port, path)));
            host.AddServiceEndpoint(contract, new BasicHttpBinding { HostNameComparisonMode = HostNameComparisonMode.Exact }, "");
            host.Open();
            this.hosts.Add(host);
        }

        private void OnRequest(IAsyncResult ar)
        {
            HttpListenerContext context;
            try
            {
                context = this.listener.EndGetContext(ar);
            }
            catch (Exception)
            {
                return; // stopped
            }
            this.listener.BeginGetContext(this.OnRequest, null);
            try
            {
                byte[] body = this.Answer(context.Request);
                if (body == null)
                {
                    context.Response.StatusCode = 404;
                }
                else
                {
                    context.Response.ContentLength64 = body.Length;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                context.Response.StatusCode = 500;
            }
            context.Response.Close();
        }

        private byte[] Answer(HttpListenerRequest request)
        {
            string path = request.Url.AbsolutePath;
            switch (path)
            {
                case "/licence":
                    // The licence server: the key is read and always refused (ret 1, invalid serial).
                    Console.WriteLine("licence request refused: " + new StreamReader(request.InputStream).ReadToEnd());
                    return Encoding.UTF8.GetBytes("{\"ret\":1,\"SlInf\":{\"slst\":0}}");
                case "/ip.txt":
                    return Encoding.UTF8.GetBytes(request.RemoteEndPoint.Address.ToString());
                case "/Signatures.db":
                    return this.BuildDatabase();
            }
            // The country of the caller's address ("country.<address>" lines); none for an unknown address.
            string key = path == "/country.txt" ? "country." + request.RemoteEndPoint.Address : path;
            string text = this.entries.Where(e => e.Key == key).Select(e => e.Value).FirstOrDefault();
            return text == null ? null : Encoding.UTF8.GetBytes(text.Replace("\\n", "\n"));
        }

        /// <summary>
        /// The signature database: the program's schema with the data file's version ("db.version") and rows ("db.&lt;table&gt;").
        /// </summary>
        private byte[] BuildDatabase()
        {
            string file = Path.Combine(Path.GetTempPath(), "StandInSignatures" + Guid.NewGuid().ToString("N") + ".db");
            using (SQLiteConnection connection = new SQLiteConnection("Data Source=" + file))
            {
                connection.Open();
                using (SQLiteCommand schema = new SQLiteCommand(File.ReadAllText(Path.Combine(this.data, "Signatures.sql")), connection))
                {
                    schema.ExecuteNonQuery();
                }
                foreach (KeyValuePair<string, string> entry in this.entries.Where(e => e.Key.StartsWith("db.")))
                {
                    string table = entry.Key == "db.version" ? "DatabaseDetail (Version)" : entry.Key.Substring(3) + " (d)";
                    using (SQLiteCommand insert = new SQLiteCommand("insert into " + table + " values (@v)", connection))
                    {
                        insert.Parameters.AddWithValue("@v", entry.Value);
                        insert.ExecuteNonQuery();
                    }
                }
            }
            byte[] bytes = File.ReadAllBytes(file);
            File.Delete(file);
            return bytes;
        }

        public void Dispose()
        {
            foreach (ServiceHost host in this.hosts)
            {
                host.Abort();
            }
            this.listener.Close();
        }
    }
}
