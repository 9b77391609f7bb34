using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Media;
using System.Threading;

namespace RapidWare.Classes
{
    /// <summary>
    /// Keeps the queue and the running, finished and failed downloads, and starts queued ones up
    /// to the simultaneous limit.
    /// </summary>
    public class DownloadManager
    {
        private RapidWare rapidware;
        private CookieManager cookiemanager;
        private Dictionary<Download, AutoResetEvent> cancelEvents = new Dictionary<Download, AutoResetEvent>();

        private delegate void FinishedDownloadCallback(Download download, bool success);

        public DownloadManager(RapidWare rapidware, CookieManager cookiemanager)
        {
            this.rapidware = rapidware;
            this.cookiemanager = cookiemanager;
            SimultaneousDownloads = 1;
            Downloadfolder = "";
            DownloadList = new Queue<Download>();
            CurrentDownloadList = new List<Download>();
            FinishedDownloadList = new List<Download>();
            FailedDownloadList = new List<Download>();
        }

        public int SimultaneousDownloads { get; set; }
        public bool Resume { get; set; }
        public bool Retryfailed { get; set; }
        public bool Playsoundwhenfinished { get; set; }
        public string Downloadfolder { get; set; }
        public bool Pauze { get; set; }

        public Queue<Download> DownloadList { get; private set; }
        public List<Download> CurrentDownloadList { get; private set; }
        public List<Download> FinishedDownloadList { get; private set; }
        public List<Download> FailedDownloadList { get; private set; }

        public void startDownloads()
        {
            if (Pauze) return;
            bool started = false;
            while (CurrentDownloadList.Count < SimultaneousDownloads && DownloadList.Count > 0)
            {
                Download download = DownloadList.Dequeue();
                if (download.Canceled) continue;
                download.Progress = 0;
                download.Speed = 0;
                AutoResetEvent cancelEvent = new AutoResetEvent(false);
                cancelEvents[download] = cancelEvent;
                CurrentDownloadList.Add(download);
                new Downloader(rapidware, this, cookiemanager).StartDownload(download, Resume, cancelEvent);
                started = true;
            }
            if (started) rapidware.RefreshDownloadTable(null, 0);
        }

        public void cancelDownload(Download download)
        {
            if (CurrentDownloadList.Contains(download))
            {
                // While paused the download goes back to the queue once it has stopped.
                if (!Pauze) download.Canceled = true;
                cancelEvents[download].Set();
            }
            else if (!Pauze)
            {
                if (FinishedDownloadList.Contains(download))
                    FinishedDownloadList.Remove(download);
                else if (FailedDownloadList.Contains(download))
                    FailedDownloadList.Remove(download);
                else
                    download.Canceled = true;
            }
        }

        /// <summary>
        /// Called on the downloader's worker thread; the lists change on the form's thread.
        /// </summary>
        public void finishedDownloadCallback(Download download, bool success)
        {
            if (rapidware.InvokeRequired)
            {
                try
                {
                    rapidware.Invoke(new FinishedDownloadCallback(finishedDownloadCallback), new object[] { download, success });
                }
                catch
                {
                    // At that point the window is probably closing
                }
                return;
            }

            CurrentDownloadList.Remove(download);
            cancelEvents.Remove(download);
            download.Speed = 0;
            if (success)
            {
                FinishedDownloadList.Add(download);
            }
            else if (download.Canceled)
            {
            }
            else if (Pauze)
            {
                DownloadList.Enqueue(download);
            }
            else if (Retryfailed && !download.Retry)
            {
                download.Retry = true;
                DownloadList.Enqueue(download);
            }
            else
            {
                FailedDownloadList.Add(download);
            }
            rapidware.RefreshDownloadTable(null, 0);
            startDownloads();

            if (CurrentDownloadList.Count == 0 && !HasQueuedDownloads())
            {
                if (Playsoundwhenfinished)
                {
                    SystemSounds.Asterisk.Play();
                }
                if (rapidware.shutdowncomputerwhendone)
                {
                    try
                    {
                        Process.Start("shutdown", "-s -t 60");
                    }
                    catch
                    {
                    }
                }
            }
        }

        private bool HasQueuedDownloads()
        {
            foreach (Download download in DownloadList)
            {
                if (!download.Canceled) return true;
            }
            return false;
        }
    }
}
