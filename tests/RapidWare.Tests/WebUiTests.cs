/*
 * Drives the program's built-in web interface over real HTTP on a free local port and checks the
 * answers against files the test host serves. Each test gets a fresh form built from saved
 * settings that enable the web UI with a known password. Page keeps the session cookie from
 * Set-Cookie, so later requests through Send and Bytes are authenticated. Rar builds RAR volumes
 * in memory so the streamer and the player can be fed multi-volume, stored and compressed
 * archives, plus non-archive data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Web;
using RapidWare.Classes;
using RapidWare.Classes.Live;
using RapidWare.Properties;
using Xunit;
using static RapidWare.Tests.TestHost;

namespace RapidWare.Tests
{
    public class WebUiTests : IDisposable
    {
        private RapidWare form;
        private int port;
        /// <summary>
        /// Session cookie as name=value, sent on every request and empty until a response sets one.
        /// </summary>
        private string cookie = "";

        public WebUiTests()
        {
            ResetSettings();
            // The port box takes 1 to 9999.
            for (port = 9000 + new Random().Next(900); ; port++)
            {
                // Each candidate port is bound and released at once. A SocketException means the
                // port is taken, so the loop moves on to the next one. The random start between
                // 9000 and 9899 makes clashes between runs less likely.
                try
                {
                    TcpListener probe = new TcpListener(IPAddress.Any, port);
                    probe.Start();
                    probe.Stop();
                    break;
                }
                catch (SocketException)
                {
                }
            }
            Settings.Default.webuienabled = true;
            Settings.Default.webport = port;
            Settings.Default.webpassword = "letmein";
            Settings.Default.Save();
            // The form is created only after Save, so it starts with these web settings.
            form = NewForm();
            // As under .NET's debugger, a control touched from another thread throws, so a
            // handler that runs on the server's thread fails the test instead of crashing X11.
            System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = true;
        }

        public void Dispose()
        {
            // Restores the default so the flag does not carry over into other test classes.
            System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;
            Close(form);
        }

        private HttpWebResponse Send(string path, string post, string range)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + port + path);
            // The cookie header is added even while it is still empty.
            request.Headers.Add("Cookie", cookie);
            // "range" asks for bytes 100 to 199. Any other non-null value is parsed as a start
            // offset, giving an open-ended range such as bytes=4900-.
            if (range == "range") request.AddRange(100, 199);
            else if (range != null) request.AddRange(long.Parse(range));
            if (post != null)
            {
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                byte[] body = Encoding.ASCII.GetBytes(post);
                using (Stream stream = request.GetRequestStream()) stream.Write(body, 0, body.Length);
            }
            // HttpWebRequest throws WebException for error statuses, so callers only ever get
            // successful responses.
            return (HttpWebResponse)request.GetResponse();
        }

        private byte[] Bytes(string path, string post = null, string range = null)
        {
            // Returns the whole body as raw bytes and leaves the stored cookie unchanged.
            using (HttpWebResponse response = Send(path, post, range))
            using (MemoryStream memory = new MemoryStream())
            {
                response.GetResponseStream().CopyTo(memory);
                return memory.ToArray();
            }
        }

        private string Page(string path, string post = null)
        {
            using (HttpWebResponse response = Send(path, post, null))
            {
                string setCookie = response.Headers["Set-Cookie"];
                // Keeps only the name=value part before the first ';' and drops attributes such as
                // Path.
                if (setCookie != null) cookie = setCookie.Split(';')[0];
                return new StreamReader(response.GetResponseStream()).ReadToEnd();
            }
        }

        private void LogIn()
        {
            // Posts the password saved in the constructor, and Page stores the session cookie that
            // comes back.
            Page("/Login", "lock=letmein&returnurl=%2F");
        }

        [Fact]
        public void LoginListAddPauseStartLogout()
        {
            // No cookie is held yet, so both a wrong password and an unauthenticated list request
            // fail.
            Assert.Contains("Wrong password!", Page("/Login", "lock=nope&returnurl=%2F"));
            Assert.Contains("Session expired", Page("/DownloadList"));

            LogIn();
            // Pausing first keeps the queued entry from starting, so the list shows it as Paused.
            // Its name checks that the page HTML-encodes file names.
            Ui(() => form.pauzeDownloadsButton_Click(null, null));
            Ui(() => form.GetDownloadManager().DownloadList.Enqueue(new Download("http://rapidshare.com/files/1/<i>listed.bin")));
            Assert.Contains("<td>&lt;i&gt;listed.bin</td><td>Paused</td>", Page("/DownloadList"));

            // The throttle keeps web1 downloading long enough to be paused mid-transfer.
            Server.KBps = 20;
            try
            {
                // As in a started program, the Add Links tab has not been shown.
                Assert.False(Ui(() => Get<System.Windows.Forms.Control>(form, "txtAddLinks").IsHandleCreated));
                // Both links go in one URL-encoded form field, separated by CRLF.
                Page("/AddList", "list=" + HttpUtility.UrlEncode(AddFile("web1.bin", 40000) + "\r\n" + AddFile("web2.bin", 40000)));
                Assert.True(WaitFor(() => Ui(() => form.GetDownloadManager().CurrentDownloadList.Any(d => d.Name == "web1.bin")), 10));
                Page("/Pause");
                Assert.True(Ui(() => form.GetDownloadManager().Pauze));
                Assert.True(WaitFor(() => Page("/DownloadList").Contains("<td>web1.bin</td><td>Paused</td>"), 10));
                // With the throttle lifted, the restarted queue should finish web2.
                Server.KBps = 0;
                Page("/Start");
                Assert.True(WaitFor(() => Page("/DownloadList").Contains("<td>web2.bin</td><td>Done</td>"), 30));
            }
            finally
            {
                Server.KBps = 0;
            }

            // The old cookie is still sent after this, so Logout must invalidate it on the server
            // side.
            Page("/Logout");
            Assert.Contains("Session expired", Page("/DownloadList"));
        }

        [Fact]
        public void StreamerServesRangesPartsAndRarVolumes()
        {
            AddFile("single.avi", 5000);
            byte[] single = File.ReadAllBytes(Path.Combine(Files, "single.avi"));
            string singleList = HttpUtility.UrlEncode("http://rapidshare.com/files/1/single.avi");
            Assert.Contains("<form action='Login'", Page("/Streamer?type=SNG&list=" + singleList));
            LogIn();
            // For the 5000-byte file and range 100-199, the test expects 206, Content-Range "bytes
            // 100-199/5000" and exactly bytes 100 through 199.
            using (HttpWebResponse response = Send("/Streamer?type=SNG&list=" + singleList, null, "range"))
            {
                Assert.Equal(HttpStatusCode.PartialContent, response.StatusCode);
                Assert.Equal("bytes 100-199/5000", response.Headers["Content-Range"]);
                MemoryStream memory = new MemoryStream();
                response.GetResponseStream().CopyTo(memory);
                Assert.Equal(single.Skip(100).Take(100), memory.ToArray());
            }
            // A player's usual open-ended range, bytes=4900-
            using (HttpWebResponse response = Send("/Streamer?type=SNG&list=" + singleList, null, "4900"))
            {
                Assert.Equal("bytes 4900-4999/5000", response.Headers["Content-Range"]);
                Assert.Equal(100, response.ContentLength);
            }
            MemoryStream tail = new MemoryStream();
            string rsCookie = Ui(() => Get<CookieManager>(form, "cookieManager").Cookie);
            // Calls the streamer directly with start offset 4900 and the cookie held by the form's
            // cookieManager. It must write only the last 100 bytes.
            new SingleMovieStreamer().StreamMovie(tail, new Movie(new List<string> { "http://rapidshare.com/files/1/single.avi" }, MovieType.SINGLE, 4900), rsCookie);
            Assert.Equal(single.Skip(4900), tail.ToArray());

            string part1 = AddFile("film.avi.001", 3000);
            string part2 = AddFile("film.avi.002", 2000);
            byte[] joined = File.ReadAllBytes(Path.Combine(Files, "film.avi.001")).Concat(File.ReadAllBytes(Path.Combine(Files, "film.avi.002"))).ToArray();
            // HJS joins split parts in list order: 3000 plus 2000 bytes must equal the two files
            // concatenated.
            Assert.Equal(joined, Bytes("/Streamer?type=HJS&list=" + HttpUtility.UrlEncode(part1 + "\r\n" + part2)));

            byte[] movie = new byte[70000];
            new Random(3).NextBytes(movie);
            // 70000 bytes at 40000 per volume gives two stored volumes holding 40000 and 30000
            // bytes. AUT must stream them back as the original data.
            List<byte[]> volumes = Rar.Volumes("movie.avi", movie, 40000, Rar.Store);
            File.WriteAllBytes(Path.Combine(Files, "movie.part1.rar"), volumes[0]);
            File.WriteAllBytes(Path.Combine(Files, "movie.part2.rar"), volumes[1]);
            string rarList = "http://rapidshare.com/files/1/movie.part1.rar\r\nhttp://rapidshare.com/files/2/movie.part2.rar";
            Assert.Equal(movie, Bytes("/Streamer?type=AUT&list=" + HttpUtility.UrlEncode(rarList)));
            Assert.DoesNotContain("Rar Error", Page("/Player", "type=RAR&list=" + HttpUtility.UrlEncode(rarList)));

            // The same data goes into a single 100000-byte volume, but with a method byte other
            // than Store, and the player must report an error.
            File.WriteAllBytes(Path.Combine(Files, "packed.rar"), Rar.Volumes("packed.avi", movie, 100000, 0x33)[0]);
            Assert.Contains("Rar Error", Page("/Player", "type=RAR&list=" + HttpUtility.UrlEncode("http://rapidshare.com/files/3/packed.rar")));
            // Plain bytes under a .rar name have no RAR header, so the player must report an error
            // here as well.
            File.WriteAllBytes(Path.Combine(Files, "fake.rar"), movie);
            Assert.Contains("Rar Error", Page("/Player", "type=RAR&list=" + HttpUtility.UrlEncode("http://rapidshare.com/files/3/fake.rar")));
        }

        [Fact]
        public void M3uListsTheSongs()
        {
            LogIn();
            string list = "http://rapidshare.com/files/1/one.mp3\r\nhttp://rapidshare.com/files/2/two.mp3";
            // Each link becomes its own Streamer entry of type MP3 with the link URL-encoded, and
            // every line ends in CRLF, the last one included.
            string m3u = Page("/M3U.m3u?list=" + HttpUtility.UrlEncode(list));
            Assert.Equal("Streamer?type=MP3&list=" + HttpUtility.UrlEncode("http://rapidshare.com/files/1/one.mp3") + "\r\n"
                + "Streamer?type=MP3&list=" + HttpUtility.UrlEncode("http://rapidshare.com/files/2/two.mp3") + "\r\n", m3u);
        }
    }

    /// <summary>
    /// Writes RAR 2.9 volumes (block format 1.5 to 4.x) holding one file.
    /// </summary>
    public static class Rar
    {
        /// <summary>
        /// Method byte for stored data. Volumes writes the data unchanged whatever method it is
        /// given.
        /// </summary>
        public const byte Store = 0x30;

        /// <summary>
        /// Splits data into ceil(data.Length / volumeSize) volumes. Each volume has a signature, an
        /// archive block, one file block followed by its slice, and an end block. For 70000 bytes
        /// at 40000, count is (70000 + 39999) / 40000 = 2. Empty data gives an empty list.
        /// </summary>
        public static List<byte[]> Volumes(string name, byte[] data, int volumeSize, byte method)
        {
            List<byte[]> volumes = new List<byte[]>();
            int count = (data.Length + volumeSize - 1) / volumeSize;
            for (int i = 0; i < count; i++)
            {
                byte[] part = data.Skip(i * volumeSize).Take(volumeSize).ToArray();
                MemoryStream volume = new MemoryStream();
                volume.Write(new byte[] { 0x52, 0x61, 0x72, 0x21, 0x1A, 0x07, 0x00 }, 0, 7);
                // A single volume gets archive flags of zero. With several volumes, all carry
                // 0x0001 and 0x0010, and only the first adds 0x0100.
                int archiveFlags = count > 1 ? 0x0001 | 0x0010 | (i == 0 ? 0x0100 : 0) : 0;
                Block(volume, 0x73, archiveFlags, new byte[6]);

                byte[] nameBytes = Encoding.ASCII.GetBytes(name);
                // 0x01 is set on volumes after the first and 0x02 on volumes before the last, so a
                // middle volume carries both.
                int fileFlags = 0x8000 | (i > 0 ? 0x01 : 0) | (i < count - 1 ? 0x02 : 0);
                MemoryStream head = new MemoryStream();
                BinaryWriter writer = new BinaryWriter(head);
                // The first size is this slice's length and the second is the whole file's length.
                writer.Write((uint)part.Length);
                writer.Write((uint)data.Length);
                writer.Write((byte)3);
                // The last volume's CRC covers the whole data, while earlier volumes cover only
                // their own slice.
                writer.Write(Crc(i == count - 1 ? data : part));
                writer.Write((uint)0x5A210000);
                writer.Write((byte)29);
                writer.Write(method);
                writer.Write((ushort)nameBytes.Length);
                writer.Write((uint)0x81A4);
                writer.Write(nameBytes);
                Block(volume, 0x74, fileFlags, head.ToArray());
                volume.Write(part, 0, part.Length);
                // The end block adds flag 0x0001 on every volume except the last.
                Block(volume, 0x7B, 0x4000 | (i < count - 1 ? 0x0001 : 0), new byte[0]);
                volumes.Add(volume.ToArray());
            }
            return volumes;
        }

        /// <summary>
        /// The header is type, then flags and size as little-endian 16-bit values, then the body.
        /// Size counts 7 header bytes plus the body, so an empty body gives 7 and the 6-byte
        /// archive body gives 13. Only the low 16 bits of the CRC-32, taken over everything after
        /// the CRC field, are written ahead of it.
        /// </summary>
        private static void Block(Stream stream, byte type, int flags, byte[] body)
        {
            byte[] head = new byte[] { type, (byte)flags, (byte)(flags >> 8), (byte)(body.Length + 7), (byte)((body.Length + 7) >> 8) }.Concat(body).ToArray();
            uint crc = Crc(head);
            stream.WriteByte((byte)crc);
            stream.WriteByte((byte)(crc >> 8));
            stream.Write(head, 0, head.Length);
        }

        /// <summary>
        /// Standard reflected CRC-32 with initial and final inversion, computed bit by bit instead
        /// of from a table.
        /// </summary>
        private static uint Crc(byte[] bytes)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in bytes)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return ~crc;
        }
    }
}
