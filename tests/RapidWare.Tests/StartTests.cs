using System.Windows.Forms;
using RapidWare.Classes;
using RapidWare.Properties;
using Xunit;
using static RapidWare.Tests.TestHost;

namespace RapidWare.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsEightTabsAndLogsIn()
        {
            ResetSettings();
            RapidWare form = NewForm();
            try
            {
                Assert.Equal(8, Ui(() => Get<TabControl>(form, "tabControl1").TabCount));
                CookieManager cookies = Get<CookieManager>(form, "cookieManager");
                Assert.True(cookies.LoggedIn);
                Assert.Equal("10240 MB", Text(form, "lblRemainingTraffic"));
            }
            finally
            {
                Close(form);
            }
        }
    }
}
