/*
 * Covers startup: the first form's tabs and login state, CookieManager against the server's
 * accounts, settings that survive a restart, and saved links on launch. Accounts come from the
 * accounts.txt that TestHost writes. Alice logs in normally, bob's account shows as expired and
 * carol has no direct downloads. Restart tests close one form and open another. Anything asserted
 * on the second form must therefore have reached Settings through the first form or the test
 * itself.
 */
using System;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using RapidWare.Classes;
using RapidWare.Properties;
using Xunit;
using static RapidWare.Tests.TestHost;

namespace RapidWare.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsEightTabsAndLogsIn()
        {
            ResetSettings();
            RapidWare form = NewForm();
            try
            {
                // The form opens with eight tabs.
                Assert.Equal(8, Ui(() => Get<TabControl>(form, "tabControl1").TabCount));
                // Checked straight after NewForm, so the login with alice's saved account finishes
                // while the form is created and shown.
                Assert.True(Get<CookieManager>(form, "cookieManager").LoggedIn);
                Assert.Equal("10240 MB", Text(form, "lblRemainingTraffic"));
                // The buy link is hidden for an account that is logged in.
                Assert.False(Ui(() => Get<LinkLabel>(form, "lnkBuyAccount").Visible));
            }
            finally
            {
                Close(form);
            }
        }

        /// <summary>
        /// Fills in a fresh CookieManager and runs getCookie, which sets the flags the test reads.
        /// </summary>
        private static CookieManager Login(string user, string password)
        {
            CookieManager cookies = new CookieManager();
            cookies.Username = user;
            cookies.Password = password;
            cookies.getCookie();
            return cookies;
        }

        [Fact]
        public void LoginStatesFollowTheAccount()
        {
            CookieManager good = Login("alice", "secret");
            Assert.True(good.Online && good.LoggedIn && good.DirectDownloads && !good.Expired);
            // A good login yields a cookie that starts with "enc=".
            Assert.StartsWith("enc=", good.Cookie);

            CookieManager wrong = Login("alice", "wrong");
            // Wrong password: the server was reached, but there is no login and the cookie is
            // empty.
            Assert.True(wrong.Online);
            Assert.False(wrong.LoggedIn || wrong.Expired);
            Assert.Equal("", wrong.Cookie);

            CookieManager expired = Login("bob", "secret");
            Assert.True(expired.Expired);
            Assert.False(expired.LoggedIn);

            CookieManager noDirect = Login("carol", "secret");
            Assert.True(noDirect.LoggedIn);
            Assert.False(noDirect.DirectDownloads);
            Assert.Equal(2, noDirect.RemainingTraffic);

            IWebProxy proxy = WebRequest.DefaultWebProxy;
            // Routes requests to port 1 on loopback, where the tests start nothing, so the server
            // can't be reached and Online must be false.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:1");
            try
            {
                Assert.False(Login("alice", "secret").Online);
            }
            finally
            {
                // DefaultWebProxy is shared by the whole process; restoring it keeps later tests
                // on TestHost's server.
                WebRequest.DefaultWebProxy = proxy;
            }
        }

        [Fact]
        public void AppliedSettingsAreKeptAcrossRestarts()
        {
            string folder = ResetSettings();
            RapidWare form = NewForm();
            Ui(() =>
            {
                // Each control set here must come back on the next form after
                // applySettingsButton_Click.
                Get<NumericUpDown>(form, "simultaniousSelector").Value = 3;
                Get<CheckBox>(form, "chkAutoRetryFailed").Checked = true;
                Get<CheckBox>(form, "chkMinimizeToTray").Checked = true;
                Get<TextBox>(form, "txtChatname").Text = "tester";
                Call(form, "applySettingsButton_Click", null, EventArgs.Empty);
            });
            Close(form);

            form = NewForm();
            try
            {
                Assert.Equal(3, Ui(() => Get<NumericUpDown>(form, "simultaniousSelector").Value));
                Assert.True(Ui(() => Get<CheckBox>(form, "chkAutoRetryFailed").Checked));
                Assert.True(Ui(() => Get<CheckBox>(form, "chkMinimizeToTray").Checked));
                Assert.Equal("tester", Text(form, "txtChatname"));
                // The folder and user name come from ResetSettings, not from this form.
                Assert.Equal(folder, Text(form, "txtDownloadFolder"));
                Assert.Equal("alice", Text(form, "txtUsername"));
            }
            finally
            {
                Close(form);
            }
        }

        [Fact]
        public void SavedLinksStartOnStartup()
        {
            string folder = ResetSettings();
            // Autostart is on with one saved link, so the form must start it without a click.
            Settings.Default.autostartdownloadsonstartup = true;
            Settings.Default.downloads = new System.Collections.Specialized.StringCollection();
            Settings.Default.downloads.Add(AddFile("early.bin", 20000));
            Settings.Default.Save();
            RapidWare form = NewForm();
            try
            {
                Assert.True(WaitFor(() => Ui(() => form.GetDownloadManager().FinishedDownloadList.Count == 1), 20));
                // All 20000 bytes landed in the download folder.
                Assert.Equal(20000, new System.IO.FileInfo(System.IO.Path.Combine(folder, "early.bin")).Length);
            }
            finally
            {
                Close(form);
            }
        }

        [Fact]
        public void LinksAreSavedOnExitAndRestored()
        {
            ResetSettings();
            Settings.Default.downloads = new System.Collections.Specialized.StringCollection();
            Settings.Default.downloads.AddRange(new string[] { "http://rapidshare.com/files/1/kept1.bin", "http://rapidshare.com/files/2/kept2.bin" });
            Settings.Default.Save();
            RapidWare form = NewForm();
            // Text typed before closing; the next form must show it again.
            SetText(form, "txtAddLinks", "a note");
            Close(form);

            form = NewForm();
            try
            {
                // Both links are queued again in their saved order, with names taken from the end
                // of each link.
                Assert.Equal(new[] { "kept1.bin", "kept2.bin" }, Ui(() => form.GetDownloadManager().DownloadList.ToArray()).Select(d => d.Name));
                Assert.Equal("a note", Text(form, "txtAddLinks"));
            }
            finally
            {
                Close(form);
            }
        }
    }
}
