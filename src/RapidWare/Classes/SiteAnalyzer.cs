using System.Collections.Generic;
using System.IO;
using System.Net;

namespace RapidWare.Classes
{
    public class SiteAnalyzer
    {
        /// <summary>
        /// The rapidshare.com links of a web page, or null when the page can't be fetched.
        /// </summary>
        public List<string> GetLinksFromWebpage(string url)
        {
            string html;
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Timeout = 30000;
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    html = reader.ReadToEnd();
                }
            }
            catch
            {
                return null;
            }
            List<string> links = new List<string>();
            foreach (string link in HtmlAnalyzer.ExtractLinks(html))
            {
                if (link.IndexOf("rapidshare.com") != -1) links.Add(link);
            }
            return links;
        }
    }
}
