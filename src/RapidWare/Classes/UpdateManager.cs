using System;
using System.Reflection;

namespace RapidWare.Classes
{
    /// <summary>
    /// Asks the homepage for the newest version number and compares it with this program's.
    /// </summary>
    public class UpdateManager
    {
        private const string versionUrl = "http://homepage.example/?version";

        public string VersionName
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
        }

        /// <summary>
        /// True when the homepage answered the last check.
        /// </summary>
        public bool Connected { get; private set; }

        public bool NewVersionAvailable { get; private set; }

        public void CheckForUpdates()
        {
            Connected = false;
            NewVersionAvailable = false;
            string reply;
            try
            {
                reply = DownloadData.GetText(versionUrl).Trim();
            }
            catch
            {
                return;
            }
            Connected = true;
            Version newest;
            if (Version.TryParse(reply, out newest))
            {
                NewVersionAvailable = newest > Assembly.GetExecutingAssembly().GetName().Version;
            }
        }
    }
}
