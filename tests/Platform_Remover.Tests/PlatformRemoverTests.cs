using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Platform_Remover.Tests
{
    [Collection("Stand")]
    public class PlatformRemoverTests
    {
        [Fact]
        public void Start_shows_version_build_date_and_registers_with_the_native_logger()
        {
            frm_Main form = null;
            string[] logged = Stand.Logged(() => form = new frm_Main());
            using (form)
            {
                Version version = typeof(frm_Main).Assembly.GetName().Version;
                DateTime built = new DateTime(2000, 1, 1).AddDays(version.Build).AddSeconds(version.Revision * 2);
                DateTime written = File.GetLastWriteTime(typeof(frm_Main).Assembly.Location);
                Assert.InRange(written - built, TimeSpan.Zero, TimeSpan.FromMinutes(10));
                Assert.StartsWith("Platform Remover    Version: 1.0." + version.Build + "." + version.Revision + "  Build date: " + built.ToShortDateString() + " : ", form.Text);

                Assert.Contains(Stand.Rows(form), row => row[3] == "Ini01");
                Assert.Contains(logged, line => line.Split('\t')[2] == "Platform Remover" && line.Contains("\tLogIni02 | "));
            }
        }
    }
}
