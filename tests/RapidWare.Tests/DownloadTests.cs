/*
 * Drives the Downloads tab against the local HTTP server in TestHost.Server. Links are typed into
 * the add box and handlers are invoked through reflection. Results are read from the
 * DownloadManager's lists, the downloadTable rows and the server's request log. Each test gets a
 * fresh download folder from ResetSettings and a new form. Dispose turns the shutdown flag off and
 * clears all rows, so nothing from one test runs on into the next. Served files are made by
 * AddFile, so downloaded bytes can be compared with the copies in Files.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RapidWare.Classes;
using RapidWare.Properties;
using Xunit;
using static RapidWare.Tests.TestHost;

namespace RapidWare.Tests
{
    public class DownloadTests : IDisposable
    {
        private string folder;
        private RapidWare form;
        private DownloadManager manager;

        public DownloadTests()
        {
            folder = ResetSettings();
            // KBps lives on the shared server, so tests that change it are undone here and again
            // in Dispose.
            Server.KBps = 0;
            form = NewForm();
            manager = Ui(() => form.GetDownloadManager());
        }

        public void Dispose()
        {
            Server.KBps = 0;
            // Turned off before the rows are cleared and the form closes.
            Ui(() => form.shutdowncomputerwhendone = false);
            Click(form, "clearAllButton_Click");
            Close(form);
        }

        private void Add(params string[] links)
        {
            // One link per line, as a user would paste them.
            SetText(form, "txtAddLinks", string.Join("\r\n", links));
            Click(form, "addLinksButton_Click");
        }

        private bool Idle()
        {
            // True when no download runs and every entry left in DownloadList is canceled.
            return Ui(() => manager.CurrentDownloadList.Count == 0 && !manager.DownloadList.Any(d => !d.Canceled));
        }

        private List<string> Rows()
        {
            // Each row as "name=status" from its first two columns, for example
            // "pause.bin=Paused".
            return Ui(() => Get<System.Data.DataTable>(form, "downloadTable").Rows.Cast<System.Data.DataRow>().Select(r => r[0] + "=" + r[1]).ToList());
        }

        private int RequestsFor(string name)
        {
            // Matches only the request line. The trailing space pins the name to the end of the
            // path, so "/missing1.bin " does not also count a longer name that starts the same
            // way.
            lock (Server.Requests) return Server.Requests.Count(r => r.Split('\n')[0].Contains("/" + name + " "));
        }

        [Fact]
        public void AddedLinksDownloadIntoTheFolder()
        {
            string a = AddFile("first.bin", 150000);
            string b = AddFile("second.bin", 70000);
            // Turns on the finished sound so that path runs too.
            Ui(() => manager.Playsoundwhenfinished = true);
            Add(a, b);
            Assert.True(WaitFor(Idle, 30));
            Assert.Equal(File.ReadAllBytes(Path.Combine(Files, "first.bin")), File.ReadAllBytes(Path.Combine(folder, "first.bin")));
            Assert.Equal(File.ReadAllBytes(Path.Combine(Files, "second.bin")), File.ReadAllBytes(Path.Combine(folder, "second.bin")));
            // Two done out of two added.
            Assert.Equal("2/2", Text(form, "lblStatusDone"));
        }

        [Fact]
        public void PartialFileResumesWithARange()
        {
            string link = AddFile("resume.bin", 120000);
            byte[] whole = File.ReadAllBytes(Path.Combine(Files, "resume.bin"));
            // The first 50000 of 120000 bytes sit in the folder before the link is added.
            File.WriteAllBytes(Path.Combine(folder, "resume.bin"), whole.Take(50000).ToArray());
            Add(link);
            Assert.True(WaitFor(Idle, 30));
            Assert.Equal(whole, File.ReadAllBytes(Path.Combine(folder, "resume.bin")));
            // The resumed request must ask for byte 50000 through to the end.
            lock (Server.Requests) Assert.Contains(Server.Requests, r => r.Contains("/resume.bin ") && r.Contains("Range: bytes=50000-"));
        }

        [Fact]
        public void PauseStopsAndStartResumes()
        {
            // Slowed so the download is still running when pause is pressed.
            Server.KBps = 20;
            string link = AddFile("pause.bin", 60000);
            Add(link);
            // Waits for real progress, so pause hits a running transfer.
            Assert.True(WaitFor(() => Ui(() => manager.CurrentDownloadList.Count == 1 && manager.CurrentDownloadList[0].Progress > 0), 20));
            Click(form, "pauzeDownloadsButton_Click");
            Assert.True(WaitFor(() => Rows().Contains("pause.bin=Paused"), 10));
            // Paused downloads leave the current list.
            Assert.Empty(Ui(() => manager.CurrentDownloadList.ToList()));
            Server.KBps = 0;
            Click(form, "startDownloadButton_Click");
            Assert.True(WaitFor(() => Rows().Contains("pause.bin=Done"), 30));
            Assert.Equal(File.ReadAllBytes(Path.Combine(Files, "pause.bin")), File.ReadAllBytes(Path.Combine(folder, "pause.bin")));
        }

        [Fact]
        public void RowsAreDeletedAndCleared()
        {
            Add(AddFile("keep1.bin", 1000), AddFile("keep2.bin", 1000), AddFile("keep3.bin", 1000));
            Assert.True(WaitFor(Idle, 30));
            // No file of that name is served, so this link fails.
            Add("http://rapidshare.com/files/1/gone.bin");
            Assert.True(WaitFor(() => Rows().Contains("gone.bin=Failed"), 30));

            int row = Rows().IndexOf("keep2.bin=Done");
            // Calls the grid's cell handler with the Delete column index and keep2's row, as a
            // click on that row's delete cell would.
            Ui(() => Call(form, "downloadGrid_CellContentClick", form, new DataGridViewCellEventArgs(Get<DataGridView>(form, "downloadGrid").Columns["Delete"].Index, row)));
            Assert.DoesNotContain("keep2.bin=Done", Rows());

            Click(form, "clearFinishedButton_Click");
            // Clear finished removes the two Done rows left and keeps the failed one.
            Assert.Equal(new List<string> { "gone.bin=Failed" }, Rows());
            Click(form, "clearAllButton_Click");
            Assert.Empty(Rows());
        }

        [Fact]
        public void FailedDownloadIsRetriedOnceWithAutoRetry()
        {
            Add("http://rapidshare.com/files/1/missing1.bin");
            Assert.True(WaitFor(() => Rows().Contains("missing1.bin=Failed"), 30));
            // Without auto retry, a failed link is requested once.
            Assert.Equal(1, RequestsFor("missing1.bin"));

            Ui(() => manager.Retryfailed = true);
            Add("http://rapidshare.com/files/1/missing2.bin");
            Assert.True(WaitFor(() => Rows().Contains("missing2.bin=Failed"), 30));
            // With Retryfailed on, the link is requested a second time, still ends Failed, and
            // keeps its Retry flag set.
            Assert.Equal(2, RequestsFor("missing2.bin"));
            Assert.True(Ui(() => manager.FailedDownloadList.Single(d => d.Name == "missing2.bin").Retry));
        }

        [Fact]
        public void NoMoreThanTheLimitRunAtOnce()
        {
            // Slowed so the three downloads overlap.
            Server.KBps = 50;
            Ui(() => manager.SimultaneousDownloads = 2);
            Add(AddFile("lim1.bin", 20000), AddFile("lim2.bin", 20000), AddFile("lim3.bin", 20000));
            int most = 0;
            // Samples the running count every 50 ms until all are finished, keeping the highest.
            while (!Idle())
            {
                most = Math.Max(most, Ui(() => manager.CurrentDownloadList.Count));
                System.Threading.Thread.Sleep(50);
            }
            // Exactly 2: the limit was reached and never passed.
            Assert.Equal(2, most);
            // Sorted because the rows may finish in any order.
            Assert.Equal(new List<string> { "lim1.bin=Done", "lim2.bin=Done", "lim3.bin=Done" }, Rows().OrderBy(r => r));
        }

        [Fact]
        public void ShutdownRunsWhenAllAreDone()
        {
            // The project's stand-in, first on PATH as in the README's start command.
            string bin = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../../stubs/bin"));
            // A unique log path, so a file from an earlier run can't satisfy the wait.
            string log = Path.Combine(Dir, "shutdown-" + Guid.NewGuid().ToString("N"));
            string path = Environment.GetEnvironmentVariable("PATH");
            // The bin folder goes first, so its shutdown is found before the system's; ':' is the
            // Unix PATH separator.
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            Environment.SetEnvironmentVariable("SHUTDOWN_LOG", log);
            try
            {
                Ui(() => form.shutdowncomputerwhendone = true);
                Add(AddFile("last1.bin", 5000), AddFile("last2.bin", 5000));
                // The log appears once both downloads are done; the short sleep lets its write
                // finish before it is read.
                Assert.True(WaitFor(() => File.Exists(log), 30));
                System.Threading.Thread.Sleep(500);
                // The exact arguments the form passes to shutdown.
                Assert.Equal("-s -t 60\n", File.ReadAllText(log));
            }
            finally
            {
                // Restored even on failure, since the environment is shared by the whole process.
                Environment.SetEnvironmentVariable("PATH", path);
                Environment.SetEnvironmentVariable("SHUTDOWN_LOG", null);
            }
        }

        [Fact]
        public void StartsAtTheSetTime()
        {
            // Pauses first, then enqueues the download directly, so nothing starts before the
            // timed start.
            Ui(() => { form.pauzeDownloadsButton_Click(null, null); manager.DownloadList.Enqueue(new Download(AddFile("timed.bin", 3000))); });
            SetText(form, "txtDownloadFolder", folder);
            Ui(() =>
            {
                Get<CheckBox>(form, "chkAutostartAtTime").Checked = true;
                // Set to the current hour and minute, so the next tick matches.
                Get<NumericUpDown>(form, "numAutoStartHours").Value = DateTime.Now.Hour;
                Get<NumericUpDown>(form, "numAutoStartMinutes").Value = DateTime.Now.Minute;
                Call(form, "applySettingsButton_Click", null, EventArgs.Empty);
            });
            // Applying the settings must not start downloads on its own.
            Assert.True(Ui(() => manager.Pauze));
            // The tick handler is called directly instead of waiting for the timer.
            Ui(() => form.autostarttimer_Tick(null, null));
            Assert.True(WaitFor(() => Rows().Contains("timed.bin=Done"), 30));
        }
    }
}
