/*
 * Tests the link-handling classes directly, without a form. It covers the .rapid export and import
 * round trip, reading links from clipboard HTML, pulling download links out of a web page, and the
 * link checker. The web page and checker tests depend on TestHost's default proxy, which sends
 * their requests to TestHost.Server and the files it serves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RapidWare.Classes;
using Xunit;
using static RapidWare.Tests.TestHost;

namespace RapidWare.Tests
{
    public class LinkListTests
    {
        [Fact]
        public void ExportThenImportGivesTheSameFile()
        {
            // A fresh folder for each run, so an earlier export can't be imported by mistake.
            string folder = Path.Combine(Dir, "export-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            ImportExportManager manager = new ImportExportManager();
            RapidFile file = new RapidFile("My links", new List<string> { "http://rapidshare.com/files/1/a.rar", "http://rapidshare.com/files/2/b.rar" }, "pw", "some notes");
            Assert.True(manager.Export(file, folder));
            // Export names the file after RapidFile.Name plus ".rapid".
            RapidFile back = manager.Import(Path.Combine(folder, "My links.rapid"));
            Assert.Equal(file.Name, back.Name);
            Assert.Equal(file.Links, back.Links);
            Assert.Equal(file.Password, back.Password);
            Assert.Equal(file.Notes, back.Notes);

            // Exporting into a folder that doesn't exist reports false instead of throwing.
            Assert.False(manager.Export(file, Path.Combine(folder, "missing")));
            File.WriteAllText(Path.Combine(folder, "bad.rapid"), "not a rapid file");
            Assert.ThrowsAny<Exception>(() => manager.Import(Path.Combine(folder, "bad.rapid")));
        }

        [Fact]
        public void ClipboardHtmlGivesItsFragmentsLinks()
        {
            string html = "<html><body><!--StartFragment--><a href=\"http://rapidshare.com/files/1/a.rar\">a</a> <A class=x HREF='http://other.example/b'>b</A><!--EndFragment--></body></html>";
            string header = "Version:0.9\r\nStartHTML:{0:D10}\r\nEndHTML:{1:D10}\r\nStartFragment:{2:D10}\r\nEndFragment:{3:D10}\r\n";
            // Each D10 field is always ten digits wide, so the header built with zeros has the
            // final length: 13 + 22 + 20 + 26 + 24 = 105 characters.
            int headerLength = string.Format(header, 0, 0, 0, 0).Length;
            // Offsets count from the start of the whole clipboard text. 20 is the length of
            // "<!--StartFragment-->", so start = 105 + 12 + 20 = 137, the first character after
            // the marker.
            int start = headerLength + html.IndexOf("<!--StartFragment-->") + 20;
            // End points at the start of the end marker, so the fragment stops just before it.
            int end = headerLength + html.IndexOf("<!--EndFragment-->");
            string cfHtml = string.Format(header, headerLength, headerLength + html.Length, start, end) + html;

            HtmlFragment fragment = new HtmlFragment(cfHtml);
            Assert.StartsWith("<a href", fragment.Fragment);
            Assert.EndsWith("</A>", fragment.Fragment);
            // Both quote styles and an upper-case HREF are read, and links to other hosts are
            // kept.
            Assert.Equal(new List<string> { "http://rapidshare.com/files/1/a.rar", "http://other.example/b" }, HtmlAnalyzer.ExtractLinks(fragment.Fragment));
        }

        [Fact]
        public void WebpageGivesItsRapidshareLinks()
        {
            File.WriteAllText(Path.Combine(Files, "page.html"), "<p><a href=\"http://rapidshare.com/files/7/x.avi\">x</a><a href=\"http://elsewhere.example/y\">y</a><a href='http://rapidshare.com/files/8/z.avi'>z</a></p>");
            SiteAnalyzer analyzer = new SiteAnalyzer();
            // The off-site link is dropped; the two matching links come back in page order.
            Assert.Equal(new List<string> { "http://rapidshare.com/files/7/x.avi", "http://rapidshare.com/files/8/z.avi" }, analyzer.GetLinksFromWebpage("http://forum.example/page.html"));
            // A page the server doesn't have gives null, not an empty list.
            Assert.Null(analyzer.GetLinksFromWebpage("http://forum.example/nothing.html"));
        }

        [Fact]
        public void CheckLinksFindsTheMissingOnesTenAtATime()
        {
            string good = AddFile("checked.bin", 10);
            List<string> links = new List<string> { good, "http://rapidshare.com/files/5/unknown.bin" };
            // The result lists only the links the server doesn't know.
            Assert.Equal(new List<string> { "http://rapidshare.com/files/5/unknown.bin" }, new LinkChecker().CheckLinks(links));

            int before;
            // Counted first because the log keeps requests from earlier tests.
            lock (Server.Requests) before = Server.Requests.Count(r => r.Contains("checkfiles_v1"));
            List<string> many = Enumerable.Range(0, 23).Select(i => good).ToList();
            Assert.Empty(new LinkChecker().CheckLinks(many));
            // 23 links in batches of ten need batches of 10 + 10 + 3, so three checkfiles_v1
            // requests.
            lock (Server.Requests) Assert.Equal(before + 3, Server.Requests.Count(r => r.Contains("checkfiles_v1")));
        }
    }
}
