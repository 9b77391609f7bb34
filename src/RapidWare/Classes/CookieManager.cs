using System;
using System.Collections.Generic;
using System.Web;

namespace RapidWare.Classes
{
    /// <summary>
    /// Logs in to the RapidShare account through the API and keeps the login cookie and the
    /// account's state as the last reply gave them.
    /// </summary>
    public class CookieManager
    {
        public CookieManager()
        {
            Username = "";
            Password = "";
            Cookie = "";
        }

        public string Username { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// "enc=" and the login cookie while logged in, else "".
        /// </summary>
        public string Cookie { get; private set; }

        /// <summary>
        /// True when the API answered the last login.
        /// </summary>
        public bool Online { get; private set; }

        public bool LoggedIn { get; private set; }
        public bool Expired { get; private set; }
        public bool DirectDownloads { get; private set; }

        /// <summary>
        /// Traffic left, in MB.
        /// </summary>
        public long RemainingTraffic { get; private set; }

        public void getCookie()
        {
            Online = false;
            LoggedIn = false;
            Expired = false;
            DirectDownloads = false;
            RemainingTraffic = 0;
            Cookie = "";

            string reply;
            try
            {
                string url = "http://api.rapidshare.com/cgi-bin/rsapi.cgi?sub=getaccountdetails_v1&withcookie=1&login="
                    + HttpUtility.UrlEncode(Username) + "&password=" + HttpUtility.UrlEncode(Password);
                reply = DownloadData.GetText(url);
            }
            catch
            {
                return;
            }
            Online = true;
            if (reply.StartsWith("ERROR:")) return;

            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (string line in reply.Split('\n'))
            {
                int pos = line.IndexOf('=');
                if (pos > 0) values[line.Substring(0, pos).Trim()] = line.Substring(pos + 1).Trim();
            }
            try
            {
                long servertime = long.Parse(values["servertime"]);
                long validuntil = long.Parse(values["validuntil"]);
                Expired = validuntil < servertime;
                LoggedIn = !Expired;
                DirectDownloads = values.ContainsKey("directstart") && values["directstart"] == "1";
                if (values.ContainsKey("premkbleft")) RemainingTraffic = long.Parse(values["premkbleft"]) / 1024;
                if (LoggedIn && values.ContainsKey("cookie")) Cookie = "enc=" + values["cookie"];
            }
            catch
            {
                LoggedIn = false;
                Expired = false;
            }
        }
    }
}
