using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace RapidWare.Classes
{
    /// <summary>
    /// Downloads one URL into a file, appending to a partial file when resuming, and reports
    /// progress and speed as the data arrives.
    /// </summary>
    public class FileDownloader : IDisposable
    {
        private const int reportInterval = 250;
        private DownloadData data;

        public event DownloadProgressHandler ProgressChanged;

        public void Download(string url, string path, string cookie, bool resume, AutoResetEvent cancelEvent)
        {
            data = DownloadData.Create(url, path, cookie, resume);
            long done = data.StartPoint;
            if (data.IsProgressKnown && done == data.FileSize)
            {
                OnProgressChanged(100, 0);
                return;
            }

            byte[] buffer = new byte[16384];
            Stopwatch clock = Stopwatch.StartNew();
            long lastReport = 0;
            long bytesSinceReport = 0;
            using (FileStream file = new FileStream(path, FileMode.Append, FileAccess.Write))
            {
                Stream stream = data.DownloadStream;
                int read;
                while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    file.Write(buffer, 0, read);
                    done += read;
                    bytesSinceReport += read;
                    if (cancelEvent.WaitOne(0)) return;
                    long elapsed = clock.ElapsedMilliseconds - lastReport;
                    if (elapsed >= reportInterval)
                    {
                        OnProgressChanged(Percent(done), (int)(bytesSinceReport * 1000 / 1024 / elapsed));
                        lastReport = clock.ElapsedMilliseconds;
                        bytesSinceReport = 0;
                    }
                }
            }
            if (!data.IsProgressKnown || done == data.FileSize)
            {
                OnProgressChanged(100, 0);
            }
        }

        private int Percent(long done)
        {
            if (!data.IsProgressKnown || data.FileSize <= 0) return 0;
            // 100 is kept for the whole file.
            return (int)Math.Min(99, done * 100 / data.FileSize);
        }

        private void OnProgressChanged(int percent, int speed)
        {
            if (ProgressChanged != null) ProgressChanged(this, new DownloadEventArgs(percent, speed));
        }

        public void Dispose()
        {
            if (data != null) data.Close();
        }
    }
}
