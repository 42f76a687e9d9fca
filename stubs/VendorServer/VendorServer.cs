// Stand-in for the vendor's web services (support.telvivio.example: regcustomer, getlicense,
// acquirelicense, getupdateinfo, exactdate) and its download site (www.vendor.example), on
// 127.0.0.1. pseutil reaches it through http_proxy=http://127.0.0.1:PORT, so requests come
// with the services' own URLs. SOAP 1.1 calls are answered as the proxies in src/ shape them.
// Customers are kept while it runs. GetLicense is a licence server stand-in: it always
// refuses and never issues a licence. AcquireLicense is a billing stand-in: it records the
// request and the licence stays unpaid. Updates are the folders of its updates folder, each
// with an update description (an <update> element, as Manager.Read reads it) and a pse.dll.
// Usage: VendorServer.exe PORT [UPDATES-FOLDER]   (the folder defaults to "updates" beside the program)
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;

namespace VendorServerStandIn
{
    public class VendorServer : StandIns.LoopbackServer
    {
        const string Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        const string Api = "http://support.telvivio.example/api/";

        class Customer
        {
            public int UserId;
            public string Passwd, Email;
        }

        readonly string updatesDir;
        readonly List<Customer> customers = new List<Customer>();
        readonly List<string> inquiries = new List<string>();

        public VendorServer(int port, string updatesDir)
            : base(port)
        {
            this.updatesDir = updatesDir;
        }

        // The licence inquiries received, as "user UserId, payment PaymentMethod".
        public IList<string> Inquiries
        {
            get { return inquiries; }
        }

        public static void Main(string[] args)
        {
            string dir = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "updates");
            VendorServer server = new VendorServer(int.Parse(args[0]), dir);
            server.Start();
            Console.WriteLine("Vendor services stand-in on 127.0.0.1:{0}, updates in {1}", server.Port, dir);
            Thread.Sleep(Timeout.Infinite);
        }

        protected override void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    // Request line and headers; through a proxy the target is the whole URL.
                    string[] request = ReadLine(stream).Split(' ');
                    Dictionary<string, string> headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    for (string line = ReadLine(stream); line != ""; line = ReadLine(stream))
                        headers[line.Substring(0, line.IndexOf(':'))] = line.Substring(line.IndexOf(':') + 1).Trim();
                    string path = Uri.IsWellFormedUriString(request[1], UriKind.Absolute) ? new Uri(request[1]).AbsolutePath : request[1];
                    string expect;
                    if (headers.TryGetValue("Expect", out expect) && expect.Equals("100-continue", StringComparison.OrdinalIgnoreCase))
                        Write(stream, "HTTP/1.1 100 Continue\r\n\r\n");
                    string length;
                    // Only a Content-Length body is read here, so a body sent with chunked
                    // transfer encoding is taken as empty, fails to load as XML and gets a
                    // soap:Client fault, whereas an HTTP/1.1 server must accept chunked bodies.
                    byte[] body = new byte[headers.TryGetValue("Content-Length", out length) ? int.Parse(length) : 0];
                    for (int read = 0, n; read < body.Length; read += n)
                        if ((n = stream.Read(body, read, body.Length - read)) == 0)
                            return;

                    if (request[0] == "POST" && path.StartsWith("/api/"))
                        Respond(stream, Call(body));
                    else
                        Respond(stream, request[0] == "GET" ? Download(path) : null);
                }
                catch (IOException)
                {
                    // the client went away
                }
            }
        }

        static string ReadLine(Stream stream)
        {
            StringBuilder line = new StringBuilder();
            for (int b = stream.ReadByte(); b != '\n'; b = stream.ReadByte())
            {
                if (b < 0)
                    throw new IOException("connection closed");
                if (b != '\r')
                    line.Append((char)b);
            }
            return line.ToString();
        }

        static void Write(Stream stream, string text)
        {
            byte[] b = Encoding.ASCII.GetBytes(text);
            stream.Write(b, 0, b.Length);
        }

        // A response is a status and a body: 200 for a file or an answer, 500 for a SOAP fault, 404 for nothing.
        static void Respond(Stream stream, Tuple<int, string, byte[]> response)
        {
            if (response == null)
                response = Tuple.Create(404, "text/plain", Encoding.ASCII.GetBytes("Not Found"));
            // Each connection carries one request: the response always says Connection: close and
            // Serve returns after writing it, so persistent connections, which HTTP/1.1 servers
            // offer by default, are not kept here.
            Write(stream, string.Format("HTTP/1.1 {0} {1}\r\nContent-Type: {2}\r\nContent-Length: {3}\r\nConnection: close\r\n\r\n",
                                        response.Item1, response.Item1 == 200 ? "OK" : response.Item1 == 404 ? "Not Found" : "Internal Server Error",
                                        response.Item2, response.Item3.Length));
            stream.Write(response.Item3, 0, response.Item3.Length);
        }

        Tuple<int, string, byte[]> Download(string path)
        {
            // /download/pse/{Dir}/pse.dll
            string[] parts = path.Split('/');
            if (parts.Length != 5 || parts[1] != "download" || parts[2] != "pse" || parts[4] != "pse.dll" || parts[3].Contains(".."))
                return null;
            string file = Path.Combine(updatesDir, parts[3], "pse.dll");
            return File.Exists(file) ? Tuple.Create(200, "application/octet-stream", File.ReadAllBytes(file)) : null;
        }

        Tuple<int, string, byte[]> Call(byte[] body)
        {
            XmlElement call;
            Dictionary<string, string> args = new Dictionary<string, string>();
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(Encoding.UTF8.GetString(body));
                XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
                ns.AddNamespace("soap", Soap);
                call = (XmlElement)doc.SelectSingleNode("/soap:Envelope/soap:Body/*", ns);
                foreach (XmlElement e in call.SelectNodes("descendant::*"))
                    if (!e.HasChildNodes || e.FirstChild is XmlText)
                        args[e.LocalName] = e.InnerText;
            }
            catch (Exception e)
            {
                return Fault("soap:Client", "Bad request: " + e.Message);
            }

            string service = call.NamespaceURI.StartsWith(Api) ? call.NamespaceURI.Substring(Api.Length) : "";
            string result;
            lock (customers)
            {
                switch (service + call.LocalName)
                {
                    case "regcustomer/RegCustomer": result = RegCustomer(args); break;
                    case "getlicense/GetLicense": result = GetLicense(args); break;
                    case "acquirelicense/AcquireLicense": result = AcquireLicense(args); break;
                    case "getupdateinfo/GetUpdateInfo": result = GetUpdateInfo(args); break;
                    case "exactdate/GetExactDate": result = XmlConvert.ToString(DateTime.Now, XmlDateTimeSerializationMode.Local); break;
                    default: return Fault("soap:Client", "Unknown call " + call.NamespaceURI + call.LocalName);
                }
            }
            string answer = string.Format("<{0}Response xmlns=\"{1}\">{2}</{0}Response>", call.LocalName, call.NamespaceURI,
                                          result == null ? "" : string.Format("<{0}Result>{1}</{0}Result>", call.LocalName, result));
            return Tuple.Create(200, "text/xml; charset=utf-8", Envelope(answer));
        }

        static byte[] Envelope(string content)
        {
            return Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + Soap + "\"><soap:Body>" +
                                          content + "</soap:Body></soap:Envelope>");
        }

        static Tuple<int, string, byte[]> Fault(string code, string text)
        {
            return Tuple.Create(500, "text/xml; charset=utf-8",
                                Envelope("<soap:Fault><faultcode>" + code + "</faultcode><faultstring>" + SecurityElement.Escape(text) + "</faultstring></soap:Fault>"));
        }

        static string Get(Dictionary<string, string> args, string name)
        {
            string value;
            return args.TryGetValue(name, out value) ? value : "";
        }

        Customer Find(Dictionary<string, string> args)
        {
            return customers.FirstOrDefault(c => c.UserId.ToString() == Get(args, "UserId") && c.Passwd == Get(args, "Passwd"));
        }

        string RegCustomer(Dictionary<string, string> args)
        {
            string email = Get(args, "Email");
            if (customers.Any(c => c.Email.Equals(email, StringComparison.OrdinalIgnoreCase)))
                return "<UserId>0</UserId><Result>false</Result><ErrorCode>1</ErrorCode>";
            Customer customer = new Customer { UserId = customers.Count + 1, Passwd = Guid.NewGuid().ToString("N").Substring(0, 12), Email = email };
            customers.Add(customer);
            Console.WriteLine("Registered {0} <{1}> as user {2}", Get(args, "Name"), email, customer.UserId);
            return string.Format("<UserId>{0}</UserId><Passwd>{1}</Passwd><Result>true</Result><ErrorCode>0</ErrorCode>", customer.UserId, customer.Passwd);
        }

        string GetLicense(Dictionary<string, string> args)
        {
            // 1: not a registered customer; 3: access denied. No licence is ever issued here.
            return string.Format("<Result>false</Result><ErrorCode>{0}</ErrorCode>", Find(args) == null ? 1 : 3);
        }

        string AcquireLicense(Dictionary<string, string> args)
        {
            string inquiry = string.Format("user {0}, payment {1}", Get(args, "UserId"), Get(args, "PaymentMethod"));
            inquiries.Add(inquiry);
            Console.WriteLine("Licence inquiry: " + inquiry + " (unpaid)");
            return null;
        }

        string GetUpdateInfo(Dictionary<string, string> args)
        {
            XmlElement newest = null;
            string dir = null;
            if (Find(args) != null && Directory.Exists(updatesDir))
                foreach (string folder in Directory.GetDirectories(updatesDir))
                    foreach (string file in Directory.GetFiles(folder, "*.xml"))
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.Load(file);
                        XmlElement update = (XmlElement)doc.SelectSingleNode("//update");
                        if (update != null && File.Exists(Path.Combine(folder, "pse.dll")) &&
                            (newest == null || Version(update) > Version(newest)))
                        {
                            newest = update;
                            dir = Path.GetFileName(folder);
                        }
                    }
            if (newest == null)
                return "<Result>false</Result>";
            return string.Format("<Result>true</Result><Info><Version>{0}</Version><Culture>{1}</Culture><AssemblyVersion>{2}</AssemblyVersion>" +
                                 "<PublicKeyToken>{3}</PublicKeyToken><Dir>{4}</Dir></Info>",
                                 Field(newest, "version"), Field(newest, "culture"), Field(newest, "assemblyversion"), Field(newest, "publickeytoken"), dir);
        }

        static string Field(XmlElement update, string name)
        {
            XmlNode node = update.SelectSingleNode(name);
            return node == null ? "" : SecurityElement.Escape(node.InnerText);
        }

        static Version Version(XmlElement update)
        {
            Version v;
            return System.Version.TryParse(Field(update, "version"), out v) ? v : new Version(0, 0);
        }
    }
}
