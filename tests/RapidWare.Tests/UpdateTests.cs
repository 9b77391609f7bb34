/*
 * Tests two background managers against files the tests write into Dir. The update check is fed a
 * version.txt that is rewritten between CheckForUpdates calls, and Connected and
 * NewVersionAvailable are read after each call. The support file fetcher is driven by calling
 * timer_Tick directly. Its Speed and the recorded server requests show that it fetches nothing
 * until the cookie manager has logged in.
 */
using System;
using System.IO;
using System.Linq;
using RapidWare.Classes;
using Xunit;
using static RapidWare.Tests.TestHost;

namespace RapidWare.Tests
{
    public class UpdateTests
    {
        private static string VersionFile = Path.Combine(Dir, "version.txt");

        [Fact]
        public void NewerVersionIsReported()
        {
            UpdateManager manager = new UpdateManager();
            Version own = new Version(manager.VersionName);
            try
            {
                File.WriteAllText(VersionFile, new Version(own.Major, own.Minor + 1, 0, 0) + "\n");
                manager.CheckForUpdates();
                Assert.True(manager.Connected);
                Assert.True(manager.NewVersionAvailable);

                File.WriteAllText(VersionFile, own.ToString());
                manager.CheckForUpdates();
                Assert.False(manager.NewVersionAvailable);

                // A two-part older version still counts as a successful contact but not as an
                // update.
                File.WriteAllText(VersionFile, "0.9");
                manager.CheckForUpdates();
                Assert.True(manager.Connected);
                Assert.False(manager.NewVersionAvailable);

                // Without the file nothing can be fetched, and that must clear Connected.
                File.Delete(VersionFile);
                manager.CheckForUpdates();
                Assert.False(manager.Connected);
            }
            finally
            {
                // Deleting a second time does no harm, because File.Delete does not throw for a
                // missing file.
                File.Delete(VersionFile);
            }
        }

        [Fact]
        public void SupportFilesAreFetchedOnlyWhileLoggedIn()
        {
            string link = AddFile("support.bin", 200000);
            File.WriteAllText(Path.Combine(Dir, "support.txt"), link + "\n");
            CookieManager cookies = new CookieManager();
            // The manager is constructed on the UI thread through Ui.
            SupportFileManager manager = Ui(() => new SupportFileManager(cookies));

            manager.timer_Tick(null, EventArgs.Empty);
            // Half a second gives any request from the logged-out tick time to reach the server
            // before the request log is scanned.
            System.Threading.Thread.Sleep(500);
            lock (Server.Requests) Assert.DoesNotContain(Server.Requests, r => r.Contains("?support"));

            cookies.Username = "alice";
            cookies.Password = "secret";
            cookies.getCookie();
            // At 200 KBps the 200000-byte file takes about a second, long enough to see Speed rise
            // above zero and then fall back to zero when it ends.
            Server.KBps = 200;
            try
            {
                manager.timer_Tick(null, EventArgs.Empty);
                Assert.True(WaitFor(() => manager.Speed > 0, 10));
                Assert.True(WaitFor(() => manager.Speed == 0, 20));
            }
            finally
            {
                Server.KBps = 0;
            }
            // The download must go to the listed link and carry the cookie that getCookie
            // produced.
            lock (Server.Requests) Assert.Contains(Server.Requests, r => r.StartsWith("GET " + link) && r.Contains("Cookie: " + cookies.Cookie));
        }
    }
}
