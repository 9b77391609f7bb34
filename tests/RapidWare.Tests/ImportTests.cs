/*
 * Exports two link files with ImportExportManager into the form's download folder, then passes
 * each one to the form's private importFile method on the UI thread. With addlinksonimport saved
 * as true, the file without a password is queued and appears as a downloadTable row keyed by file
 * name. The file with a password is not queued. Instead it is written into the add-links box as a
 * "# name" line, its links and a "# password:" line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RapidWare.Classes;
using RapidWare.Properties;
using Xunit;
using static RapidWare.Tests.TestHost;

namespace RapidWare.Tests
{
    /// <summary>
    /// What the Add Links tab does with an imported .rapid file, through the form.
    /// </summary>
    public class ImportTests
    {
        [Fact]
        public void ImportedLinksAreQueuedOrListed()
        {
            ResetSettings();
            Settings.Default.addlinksonimport = true;
            Settings.Default.Save();
            RapidWare form = NewForm();
            try
            {
                string folder = Ui(() => form.GetDownloadManager().Downloadfolder);
                ImportExportManager manager = new ImportExportManager();
                manager.Export(new RapidFile("open", new List<string> { "http://rapidshare.com/files/1/o1.bin" }, "", ""), folder);
                manager.Export(new RapidFile("locked", new List<string> { "http://rapidshare.com/files/2/l1.bin" }, "secret", ""), folder);

                Ui(() => Call(form, "importFile", Path.Combine(folder, "open.rapid")));
                // Rows.Find looks the row up by the table's key, the download's file name.
                Assert.NotNull(Ui(() => Get<System.Data.DataTable>(form, "downloadTable").Rows.Find("o1.bin")));

                Ui(() => Call(form, "importFile", Path.Combine(folder, "locked.rapid")));
                Assert.Equal("# locked\r\nhttp://rapidshare.com/files/2/l1.bin\r\n# password: secret", Text(form, "txtAddLinks"));
            }
            finally
            {
                Close(form);
            }
        }
    }
}
