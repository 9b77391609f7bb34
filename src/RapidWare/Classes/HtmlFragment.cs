using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace RapidWare.Classes
{
    /// <summary>
    /// The HTML part of a CF_HTML clipboard text: the markup between its StartFragment and
    /// EndFragment offsets.
    /// </summary>
    public class HtmlFragment
    {
        public HtmlFragment(string clipboardHtml)
        {
            Fragment = clipboardHtml;
            int start = Offset(clipboardHtml, "StartFragment");
            int end = Offset(clipboardHtml, "EndFragment");
            if (start >= 0 && end >= start)
            {
                // The offsets count bytes of the UTF-8 text.
                byte[] bytes = Encoding.UTF8.GetBytes(clipboardHtml);
                if (end <= bytes.Length) Fragment = Encoding.UTF8.GetString(bytes, start, end - start);
            }
        }

        public string Fragment { get; private set; }

        public static HtmlFragment FromClipboard()
        {
            return new HtmlFragment(Clipboard.GetText(TextDataFormat.Html));
        }

        private static int Offset(string html, string name)
        {
            Match match = Regex.Match(html, "^" + name + ":(\\d+)", RegexOptions.Multiline);
            return match.Success ? int.Parse(match.Groups[1].Value) : -1;
        }
    }
}
