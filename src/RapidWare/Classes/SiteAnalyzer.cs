using System.Collections.Generic;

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
                html = DownloadData.GetText(url);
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
