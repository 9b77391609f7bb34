// Stand-in for rapidshare.com, its API and the program's homepage, which no longer exist. It is
// reached as an HTTP proxy on 127.0.0.1, so the program's own URLs stay as they are, and answers
// from the files in a folder: DIR/accounts.txt, DIR/files/, DIR/version.txt, DIR/support.txt.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Web;

namespace RapidShareServer
{
    public class RapidShareServer
    {
        private TcpListener listener;
        private string dir;
        private Dictionary<string, string> cookies = new Dictionary<string, string>();
        private Random random = new Random();

        /// <summary>
        /// Each request's line and headers, as received.
        /// </summary>
        public List<string> Requests = new List<string>();

        /// <summary>
        /// Bytes per second for each connection's body; 0 for no cap.
        /// </summary>
        public int KBps;

        public RapidShareServer(int port, string dir, int kbps)
        {
            this.dir = dir;
            KBps = kbps;
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        public static void Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: RapidShareServer.exe PORT DIR [KBPS]");
                return;
            }
            RapidShareServer server = new RapidShareServer(int.Parse(args[0]), args[1], args.Length > 2 ? int.Parse(args[2]) : 0);
            server.Start();
            Console.WriteLine("RapidShare stand-in on 127.0.0.1:" + server.Port + ", serving " + args[1]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            Thread thread = new Thread(delegate()
            {
                while (true)
                {
                    TcpClient client;
                    try
                    {
                        client = listener.AcceptTcpClient();
                    }
                    catch
                    {
                        return;
                    }
                    ThreadPool.QueueUserWorkItem(delegate { Serve(client); });
                }
            });
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    // Connections are kept alive: every answer has its Content-Length.
                    NetworkStream stream = client.GetStream();
                    string requestLine;
                    while (!string.IsNullOrEmpty(requestLine = ReadLine(stream)))
                    {
                        StringBuilder log = new StringBuilder(requestLine);
                        NameValueCollection headers = new NameValueCollection(StringComparer.OrdinalIgnoreCase);
                        string line;
                        while (!string.IsNullOrEmpty(line = ReadLine(stream)))
                        {
                            log.Append("\n").Append(line);
                            int colon = line.IndexOf(':');
                            if (colon > 0) headers.Add(line.Substring(0, colon).Trim(), line.Substring(colon + 1).Trim());
                        }
                        lock (Requests) Requests.Add(log.ToString());

                        string[] parts = requestLine.Split(' ');
                        Answer(stream, parts[0], new Uri(parts[1]), headers);
                    }
                }
                catch (Exception)
                {
                    // The client closed the connection, as on a cancelled download.
                }
            }
        }

        private void Answer(Stream stream, string method, Uri uri, NameValueCollection headers)
        {
            NameValueCollection query = HttpUtility.ParseQueryString(uri.Query);
            string host = uri.Host.ToLowerInvariant();
            if (host == "api.rapidshare.com" && query["sub"] == "getaccountdetails_v1")
            {
                SendText(stream, AccountDetails(query["login"], query["password"]));
            }
            else if (host == "api.rapidshare.com" && query["sub"] == "checkfiles_v1")
            {
                SendText(stream, CheckFiles(query["files"], query["filenames"]));
            }
            else if (host == "homepage.example" && (uri.Query == "?version" || uri.Query == "?support"))
            {
                SendFile(stream, method, Path.Combine(dir, uri.Query.Substring(1) + ".txt"), headers);
            }
            else if ((host == "rapidshare.com" || host == "www.rapidshare.com") && uri.AbsolutePath.StartsWith("/files/"))
            {
                if (!CookieAllowed(headers["Cookie"]))
                {
                    SendStatus(stream, "403 Forbidden");
                    return;
                }
                SendFile(stream, method, FilePath(uri), headers);
            }
            else
            {
                SendFile(stream, method, FilePath(uri), headers);
            }
        }

        private string FilePath(Uri uri)
        {
            string[] segments = uri.AbsolutePath.Split('/');
            string name = HttpUtility.UrlDecode(segments[segments.Length - 1]);
            if (name == "" || name.Contains("..")) name = "index.html";
            return Path.Combine(Path.Combine(dir, "files"), name);
        }

        /// <summary>
        /// An account is a line "login password validuntil directstart premkbleft".
        /// </summary>
        private string[] FindAccount(string login)
        {
            string path = Path.Combine(dir, "accounts.txt");
            if (!File.Exists(path) || login == null) return null;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] account = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (account.Length >= 5 && account[0] == login) return account;
            }
            return null;
        }

        private string AccountDetails(string login, string password)
        {
            string[] account = FindAccount(login);
            if (account == null || account[1] != password) return "ERROR: Login failed.";
            string cookie;
            lock (cookies)
            {
                if (!cookies.TryGetValue(login, out cookie))
                {
                    byte[] bytes = new byte[16];
                    random.NextBytes(bytes);
                    cookie = BitConverter.ToString(bytes).Replace("-", "");
                    cookies[login] = cookie;
                }
            }
            long servertime = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
            return "accountid=" + Math.Abs(login.GetHashCode()) + "\nservertime=" + servertime + "\naddtime=" + (servertime - 86400)
                + "\nvaliduntil=" + account[2] + "\nusername=" + login + "\ndirectstart=" + account[3]
                + "\npremkbleft=" + account[4] + "\ncookie=" + cookie + "\n";
        }

        /// <summary>
        /// Only an account that has not expired and has direct downloads may fetch a file.
        /// </summary>
        private bool CookieAllowed(string cookieHeader)
        {
            if (cookieHeader == null) return false;
            long now = (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
            lock (cookies)
            {
                foreach (KeyValuePair<string, string> pair in cookies)
                {
                    if (cookieHeader.Contains("enc=" + pair.Value))
                    {
                        string[] account = FindAccount(pair.Key);
                        return account != null && long.Parse(account[2]) >= now && account[3] == "1";
                    }
                }
            }
            return false;
        }

        private string CheckFiles(string files, string filenames)
        {
            string[] ids = (files ?? "").Split(',');
            string[] names = (filenames ?? "").Split(',');
            StringBuilder reply = new StringBuilder();
            for (int i = 0; i < ids.Length && i < names.Length; i++)
            {
                string path = Path.Combine(Path.Combine(dir, "files"), names[i]);
                bool exists = File.Exists(path) && !names[i].Contains("..");
                reply.Append(ids[i] + "," + names[i] + "," + (exists ? new FileInfo(path).Length : 0) + ",1,"
                    + (exists ? "1" : "0") + ",l3,0\n");
            }
            return reply.ToString();
        }

        private void SendStatus(Stream stream, string status)
        {
            Write(stream, "HTTP/1.1 " + status + "\r\nContent-Length: 0\r\n\r\n");
        }

        private void SendText(Stream stream, string text)
        {
            byte[] body = Encoding.UTF8.GetBytes(text);
            Write(stream, "HTTP/1.1 200 OK\r\nContent-Type: text/plain\r\nContent-Length: " + body.Length + "\r\n\r\n");
            stream.Write(body, 0, body.Length);
        }

        /// <summary>
        /// The file, whole or the range asked for (bytes=A- or bytes=A-B).
        /// </summary>
        private void SendFile(Stream stream, string method, string path, NameValueCollection headers)
        {
            if (!File.Exists(path))
            {
                SendStatus(stream, "404 Not Found");
                return;
            }
            using (FileStream file = File.OpenRead(path))
            {
                long length = file.Length;
                long start = 0;
                long end = length - 1;
                string status = "200 OK";
                string extra = "";
                string range = headers["Range"];
                if (range != null && range.StartsWith("bytes="))
                {
                    string[] bounds = range.Substring(6).Split('-');
                    start = long.Parse(bounds[0]);
                    if (bounds[1] != "") end = Math.Min(long.Parse(bounds[1]), length - 1);
                    if (start >= length)
                    {
                        Write(stream, "HTTP/1.1 416 Range Not Satisfiable\r\nContent-Range: bytes */" + length + "\r\nContent-Length: 0\r\n\r\n");
                        return;
                    }
                    status = "206 Partial Content";
                    extra = "Content-Range: bytes " + start + "-" + end + "/" + length + "\r\n";
                }
                long count = end - start + 1;
                Write(stream, "HTTP/1.1 " + status + "\r\nContent-Type: application/octet-stream\r\nAccept-Ranges: bytes\r\n" + extra
                    + "Content-Length: " + count + "\r\n\r\n");
                if (method == "HEAD") return;

                file.Seek(start, SeekOrigin.Begin);
                byte[] buffer = new byte[KBps > 0 ? Math.Max(1, KBps * 1024 / 10) : 65536];
                while (count > 0)
                {
                    int read = file.Read(buffer, 0, (int)Math.Min(buffer.Length, count));
                    if (read <= 0) break;
                    stream.Write(buffer, 0, read);
                    count -= read;
                    // A tenth of a second for each chunk keeps to KBps.
                    if (KBps > 0) Thread.Sleep(100);
                }
            }
        }

        private static void Write(Stream stream, string text)
        {
            byte[] bytes = Encoding.ASCII.GetBytes(text);
            stream.Write(bytes, 0, bytes.Length);
        }

        private static string ReadLine(Stream stream)
        {
            StringBuilder line = new StringBuilder();
            int b;
            while ((b = stream.ReadByte()) != -1)
            {
                if (b == '\n') return line.ToString().TrimEnd('\r');
                line.Append((char)b);
            }
            return line.Length > 0 ? line.ToString() : null;
        }
    }
}
