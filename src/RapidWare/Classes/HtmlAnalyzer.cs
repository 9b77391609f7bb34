using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web;

namespace RapidWare.Classes
{
    public class HtmlAnalyzer
    {
        private static Regex anchor = new Regex("<a\\s[^>]*?href\\s*=\\s*(?:\"([^\"]*)\"|'([^']*)'|([^\\s>]+))", RegexOptions.IgnoreCase);

        /// <summary>
        /// The href of every a tag, in the order they appear.
        /// </summary>
        public static List<string> ExtractLinks(string html)
        {
            List<string> links = new List<string>();
            foreach (Match match in anchor.Matches(html))
            {
                string href = match.Groups[1].Success ? match.Groups[1].Value : match.Groups[2].Success ? match.Groups[2].Value : match.Groups[3].Value;
                links.Add(HttpUtility.HtmlDecode(href));
            }
            return links;
        }
    }
}
