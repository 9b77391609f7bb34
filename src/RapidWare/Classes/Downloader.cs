/*
 * Runs one file transfer on a thread-pool thread and reports the outcome to the download manager.
 * StartDownload stores the Download in a shared field and then runs Download through an
 * asynchronous delegate. While the transfer runs, FileDownloader progress events update that same
 * record's Progress and Speed and refresh the main window's table. When it ends, DownloadCallback
 * collects the result and passes it on. The handler and the callback read the field rather than an
 * argument, so a second StartDownload on the same instance would send progress and the final
 * report to the newer download.
 */
using System;
using System.Threading;
using System.IO;


namespace RapidWare.Classes
{
    class Downloader
    {
        private RapidWare rapidware;
        private DownloadManager downloadmanager;
        /// <summary>
        /// Set only by StartDownload and read by the progress handler and the callback; Download
        /// itself works from its parameter.
        /// </summary>
        private Download download;
        private CookieManager cookiemanager;

        public Downloader(RapidWare rapidware, DownloadManager downloadmanager, CookieManager cookiemanager)
        {
            this.rapidware = rapidware;
            this.downloadmanager = downloadmanager;
            this.cookiemanager = cookiemanager;
        }

        /// <summary>
        /// Returns false if anything inside throws, a failed transfer included. True only means
        /// nothing threw, so the callback also checks that Progress reached 100.
        /// </summary>
        public bool Download(Download download, bool resume, AutoResetEvent cancelEvent)
        {
            try
            {
                using (FileDownloader fdl = new FileDownloader())
                {
                    fdl.ProgressChanged += new DownloadProgressHandler(fdl_ProgressChanged);

                    String path;
                    // Without a usable folder the bare file name is used, which resolves against
                    // the process's working directory.
                    if (!downloadmanager.Downloadfolder.Equals("") && Directory.Exists(downloadmanager.Downloadfolder))
                    {
                        path = downloadmanager.Downloadfolder + "\\" + download.Name;
                    }
                    else
                    {
                        path = download.Name;
                    }


                    String cookie = "";
                    // The account cookie goes only to URLs with these two prefixes; every other
                    // URL is requested with an empty cookie string.
                    if (download.Url.StartsWith("http://rapidshare.com") || download.Url.StartsWith("http://www.rapidshare.com"))
                    {
                        cookie = cookiemanager.Cookie;
                    }

                    // Blocks this worker thread until the file ends, fails or cancelEvent is
                    // signalled; the using block then disposes the downloader.
                    fdl.Download(download.Url, path, cookie, resume, cancelEvent);
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Raised while fdl.Download runs, so it runs on the worker thread and writes to the record
        /// stored by StartDownload.
        /// </summary>
        private void fdl_ProgressChanged(object sender, DownloadEventArgs e)
        {
            download.Progress = e.PercentDone;
            download.Speed = e.Speed;
            rapidware.RefreshDownloadTable(download.Name, download.Progress);
        }

        public delegate bool DownloadDelegate(Download download, bool resume, AutoResetEvent cancelEvent);

        public void StartDownload(Download download, bool resume, AutoResetEvent cancelEvent)
        {
            this.download = download;
            DownloadDelegate del = new DownloadDelegate(Download);
            // The delegate is passed as the async state so the callback can call EndInvoke on the
            // same instance.
            del.BeginInvoke(download, resume, cancelEvent, new AsyncCallback(DownloadCallback), del);
        }

        public void DownloadCallback(IAsyncResult result)
        {
            DownloadDelegate caller = (DownloadDelegate)result.AsyncState;
            // Success needs both a true return and full progress; a cancelled transfer that
            // stopped at 40 is reported as false.
            bool download_status = caller.EndInvoke(result) && download.Progress == 100;

            downloadmanager.finishedDownloadCallback(download, download_status);
        }
    }
}
