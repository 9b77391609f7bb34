using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace RapidWare.Classes
{
    /// <summary>
    /// Once an hour, while the account is logged in, downloads the files that the homepage lists
    /// for support in the background and throws their bytes away.
    /// </summary>
    public class SupportFileManager
    {
        private const string supportUrl = "http://homepage.example/?support";
        private const int interval = 3600000;

        private CookieManager cookiemanager;
        private System.Windows.Forms.Timer timer;
        private bool running = false;

        public SupportFileManager(CookieManager cookiemanager)
        {
            this.cookiemanager = cookiemanager;
            timer = new System.Windows.Forms.Timer();
            timer.Interval = interval;
            timer.Tick += new EventHandler(timer_Tick);
            timer.Start();
        }

        /// <summary>
        /// kB/s of the support download while it runs, else 0.
        /// </summary>
        public int Speed { get; private set; }

        public void timer_Tick(object sender, EventArgs e)
        {
            if (running || !cookiemanager.LoggedIn) return;
            running = true;
            string cookie = cookiemanager.Cookie;
            Thread thread = new Thread(delegate() { DownloadSupportFiles(cookie); });
            thread.IsBackground = true;
            thread.Start();
        }

        private void DownloadSupportFiles(string cookie)
        {
            try
            {
                foreach (string line in DownloadData.GetText(supportUrl).Split('\n'))
                {
                    string link = line.Trim();
                    if (link == "") continue;
                    try
                    {
                        Discard(link, cookie);
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
            finally
            {
                Speed = 0;
                running = false;
            }
        }

        private void Discard(string url, string cookie)
        {
            DownloadData data = DownloadData.Create(url, Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()), cookie, false);
            try
            {
                byte[] buffer = new byte[16384];
                Stopwatch clock = Stopwatch.StartNew();
                long total = 0;
                int read;
                Stream stream = data.DownloadStream;
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    total += read;
                    long elapsed = clock.ElapsedMilliseconds;
                    if (elapsed > 0) Speed = (int)(total * 1000 / 1024 / elapsed);
                }
            }
            finally
            {
                data.Close();
            }
        }
    }
}
