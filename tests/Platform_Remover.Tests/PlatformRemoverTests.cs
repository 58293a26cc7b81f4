/*
 * Drives the Platform Remover window, frm_Main, against registry keys, a node list file and
 * processes laid out before each test. It then checks the rows shown, the lines logged and what is
 * left afterwards. The fixture notes what existed beforehand: the ArchestrA folder and the
 * user.config files. Dispose can therefore kill the started processes, delete the keys, reset the
 * logger InstallPath and remove only what a test added. Stand.Remove_Platform returns the rows one
 * run adds, and Codes reduces them to their code column.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace Platform_Remover.Tests
{
    [Collection("Stand")]
    public class PlatformRemoverTests : IDisposable
    {
        const string sFramework64 = @"SOFTWARE\Wow6432Node\ArchestrA\Framework";
        const string sFramework32 = @"SOFTWARE\ArchestrA\Framework";
        static readonly string sSMC_Dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ArchestrA", "SMC");
        static readonly string sNodeList = Path.Combine(sSMC_Dir, "NodeListManager.cfg");
        /// <summary>
        /// Read when the instance is built, before any test lays the node list, so that Dispose
        /// knows whether to delete the whole folder or only the file.
        /// </summary>
        readonly bool bArchestrA_Dir_Was_There = Directory.Exists(Path.GetDirectoryName(sSMC_Dir));
        readonly List<Process> processes = new List<Process>();
        /// <summary>
        /// Settings files present before the test; Dispose deletes only those that appear
        /// afterwards.
        /// </summary>
        readonly string[] sUser_Configs = User_Configs();

        /// <summary>Mono's user settings files: LocalApplicationData\company\product_evidence\user.config.</summary>
        static string[] User_Configs()
        {
            // Looks exactly two directory levels below LocalApplicationData.
            return Directory.GetDirectories(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)).SelectMany(Directory.GetDirectories).Select(sDir => Path.Combine(sDir, "user.config")).Where(File.Exists).ToArray();
        }

        public void Dispose()
        {
            foreach (Process process in processes)
            {
                // A process may already be gone, for example after the remover stopped it;
                // WaitForExit then returns at once.
                if (!process.HasExited)
                    process.Kill();
                process.WaitForExit();
            }
            Delete_Key(sFramework64 + @"\Platform");
            Delete_Key(sFramework64 + @"\ClusterInformation");
            // Deleting SOFTWARE\ArchestrA also removes the 32-bit keys and their Logger key;
            // Set_InstallPath then writes the logger's path back.
            Delete_Key(@"SOFTWARE\ArchestrA");
            Stand.Set_InstallPath(Stand.LoggerDir + "/");
            if (bArchestrA_Dir_Was_There)
                File.Delete(sNodeList);
            else if (Directory.Exists(Path.GetDirectoryName(sSMC_Dir)))
                Directory.Delete(Path.GetDirectoryName(sSMC_Dir), true);
            foreach (string sUser_Config in User_Configs().Except(sUser_Configs))
            {
                // After a settings folder is deleted, its parent goes too if nothing else is left
                // in it.
                Directory.Delete(Path.GetDirectoryName(sUser_Config), true);
                if (!Directory.EnumerateFileSystemEntries(Path.GetDirectoryName(Path.GetDirectoryName(sUser_Config))).Any())
                    Directory.Delete(Path.GetDirectoryName(Path.GetDirectoryName(sUser_Config)));
            }
        }

        static void Lay_Key(string sKey)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(sKey))
                key.SetValue("Node", "stand-in");
        }

        static bool Key_Exists(string sKey)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(sKey))
                return key != null;
        }

        static void Delete_Key(string sKey)
        {
            // DeleteSubKeyTree throws on a missing key, so existence is checked first.
            if (Key_Exists(sKey))
                Registry.LocalMachine.DeleteSubKeyTree(sKey);
        }

        static void Lay_Node_List()
        {
            Directory.CreateDirectory(sSMC_Dir);
            File.WriteAllText(sNodeList, "stand-in node list");
        }

        Process Start_Process(string sName)
        {
            Process process = Stand.Start_Process(sName);
            // Kept so that Dispose can stop it even when the test fails early.
            processes.Add(process);
            return process;
        }

        static string[] Codes(IEnumerable<string[]> rows)
        {
            return rows.Select(row => row[3]).ToArray();
        }

        [Fact]
        public void Start_shows_version_build_date_and_registers_with_the_native_logger()
        {
            frm_Main form = null;
            string[] logged = Stand.Logged(() => form = new frm_Main());
            using (form)
            {
                Version version = typeof(frm_Main).Assembly.GetName().Version;
                // The build number is read as days past the base date and the revision as
                // two-second steps. The assembly file must have been written within ten minutes
                // after that time.
                DateTime built = new DateTime(2000, 1, 1).AddDays(version.Build).AddSeconds(version.Revision * 2);
                DateTime written = File.GetLastWriteTime(typeof(frm_Main).Assembly.Location);
                Assert.InRange(written - built, TimeSpan.Zero, TimeSpan.FromMinutes(10));
                Assert.StartsWith("Platform Remover    Version: 1.0." + version.Build + "." + version.Revision + "  Build date: " + built.ToShortDateString() + " : ", form.Text);

                Assert.Contains(Stand.Rows(form), row => row[3] == "Ini01");
                // The third tab field holds the identity name, which must be the window's name and
                // must come with a LogIni02 line.
                Assert.Contains(logged, line => line.Split('\t')[2] == "Platform Remover" && line.Contains("\tLogIni02 | "));
            }
        }

        [Fact]
        public void Remove_Platform_clears_a_64_bit_node()
        {
            Lay_Key(sFramework64 + @"\Platform");
            Lay_Key(sFramework64 + @"\ClusterInformation");
            Lay_Node_List();
            Process bootstrap = Start_Process("aaBootstrap");
            Process engine = Start_Process("aaEngine");

            using (frm_Main form = new frm_Main())
            {
                form.Show();
                List<string[]> rows = null;
                // True ticks the node-list box, so the run includes f55; with false, as in the
                // unticked test, neither f55 nor f56 appears.
                string[] logged = Stand.Logged(() => rows = Stand.Remove_Platform(form, true));

                // Ten rows in exactly this order; any added step or changed code breaks the
                // comparison.
                Assert.Equal(new[] { "regD0", "regD1", "regD0", "regD5", "K28", "K28", "K28", "K28", "f55", "pr99" }, Codes(rows));
                Assert.Contains(rows, row => row[4] == "Stopped aaEngine with ID  " + engine.Id);
                // The same codes reach the native logger in the same order, as the first word of
                // the fourth tab field.
                Assert.Equal(Codes(rows), logged.Select(line => line.Split('\t')[3].Split(' ')[0]).ToArray());
                Assert.False(Key_Exists(sFramework64 + @"\Platform"));
                Assert.False(Key_Exists(sFramework64 + @"\ClusterInformation"));
                Assert.False(File.Exists(sNodeList));
                Assert.True(bootstrap.WaitForExit(10000) && engine.WaitForExit(10000));
                Assert.True(Stand.All(form).OfType<PictureBox>().Single().Visible);
                Assert.True(Stand.All(form).OfType<RichTextBox>().Single().Visible);
            }
        }

        [Fact]
        public void Remove_Platform_asks_first_and_keeps_its_button_off_while_it_runs()
        {
            using (frm_Main form = new frm_Main())
            {
                form.Show();
                // Unticked, so the run leaves the node list alone.
                Stand.All(form).OfType<CheckBox>().Single().Checked = false;
                Button button = Stand.All(form).OfType<Button>().Single(b => b.Text == "Remove Platform");
                int iRows = Stand.Rows(form).Count;

                // Cancel adds no row. OK adds T10 at once and keeps the button disabled until the
                // pr99 row appears.
                Stand.Click_And_Answer(button, "Cancel");
                Assert.Equal(iRows, Stand.Rows(form).Count);

                Stand.Click_And_Answer(button, "OK");
                Assert.Equal("T10", Stand.Rows(form)[iRows][3]);
                Assert.False(button.Enabled);
                Stand.Pump_Until(() => Stand.Rows(form).Any(row => row[3] == "pr99"));
                Assert.True(button.Enabled);
            }
        }

        [Fact]
        public void Remove_Platform_fails_when_the_Platform_key_cannot_be_deleted()
        {
            Lay_Key(sFramework64 + @"\Platform");
            // The key's folder in Mono's registry, made immutable: not even root may delete it.
            string sPlatform_Dir = Path.Combine(Stand.Dir, "registry", "LocalMachine", "software", "wow6432node", "archestra", "framework", "platform");
            // chattr must exit with 0, or the test stops before the key is touched.
            Action<string> chattr = sFlag =>
            {
                using (Process process = Process.Start(new ProcessStartInfo("chattr", sFlag + " \"" + sPlatform_Dir + "\"") { UseShellExecute = false }))
                {
                    process.WaitForExit();
                    Assert.Equal(0, process.ExitCode);
                }
            };
            chattr("+i");
            try
            {
                using (frm_Main form = new frm_Main())
                {
                    List<string[]> rows = Stand.Remove_Platform(form, false);

                    // After regD0 the run stops: PRem99 carries the access error and pr97 ends it.
                    Assert.Equal(new[] { "regD0", "PRem99", "pr97" }, Codes(rows));
                    Assert.StartsWith("Access to the path '" + sPlatform_Dir + "' is denied.", rows[1][4]);
                }
            }
            finally
            {
                // Cleared even on failure, or Dispose could not delete the key.
                chattr("-i");
            }
            Assert.True(Key_Exists(sFramework64 + @"\Platform"));
        }

        [Fact]
        public void Remove_Platform_takes_the_32_bit_keys_when_Wow6432Node_has_no_Framework()
        {
            // With no Framework under Wow6432Node, the keys are laid under SOFTWARE\ArchestrA,
            // together with a Logger key holding the same InstallPath as Stand.LoggerDir.
            Delete_Key(@"SOFTWARE\Wow6432Node\ArchestrA");
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(sFramework32 + @"\Logger"))
                key.SetValue("InstallPath", Stand.LoggerDir + "/");
            Lay_Key(sFramework32 + @"\Platform");
            Lay_Key(sFramework32 + @"\ClusterInformation");

            using (frm_Main form = new frm_Main())
            {
                List<string[]> rows = Stand.Remove_Platform(form, false);

                Assert.Equal(new[] { "regD3", "regD4", "regD6", "K27", "K27", "pr99" }, Codes(rows));
                Assert.False(Key_Exists(sFramework32 + @"\Platform"));
                Assert.False(Key_Exists(sFramework32 + @"\ClusterInformation"));
                // The Logger key must survive the run.
                Assert.True(Key_Exists(sFramework32 + @"\Logger"));
            }
        }

        [Fact]
        public void Remove_Platform_on_an_empty_node_reports_each_missing_part()
        {
            using (frm_Main form = new frm_Main())
            {
                List<string[]> rows = Stand.Remove_Platform(form, true);

                // With nothing laid out, each missing part gets its own row, and the missing node
                // list reports f56.
                Assert.Equal(new[] { "regD0", "regD0", "K27", "K27", "f56", "pr99" }, Codes(rows));
                Assert.Equal("No running process aaBootstrap is found on system...", rows[2][4]);
                Assert.StartsWith("SMC Logger Nodes configuration file does not exist: ", rows[4][4]);
            }
        }

        [Fact]
        public void Remove_Platform_with_the_box_unticked_keeps_the_node_list()
        {
            Lay_Node_List();
            using (frm_Main form = new frm_Main())
            {
                List<string[]> rows = Stand.Remove_Platform(form, false);

                Assert.DoesNotContain("f55", Codes(rows));
                Assert.DoesNotContain("f56", Codes(rows));
                Assert.True(File.Exists(sNodeList));
            }
        }

        /// <summary>
        /// Shows the form, ticks the box or not and closes the window as given, waiting until it
        /// is gone; then reads the user settings back from disk, as the next start does, and
        /// starts again.
        /// </summary>
        static bool Saved_And_Started_Again(bool bChecked, Action<frm_Main> close)
        {
            frm_Main form = new frm_Main();
            form.Show();
            Stand.All(form).OfType<CheckBox>().Single().Checked = bChecked;
            close(form);
            // Closing finishes only as window messages are pumped, so the loop waits for
            // IsDisposed.
            Stand.Pump_Until(() => form.IsDisposed);
            ApplicationSettingsBase settings = (ApplicationSettingsBase)typeof(frm_Main).Assembly.GetType("Platform_Remover.Properties.Settings").GetProperty("Default").GetValue(null);
            // Reloading reads the saved values from disk instead of the ones still held in memory.
            settings.Reload();
            using (frm_Main next = new frm_Main())
                return Stand.All(next).OfType<CheckBox>().Single().Checked;
        }

        [Fact]
        public void Closing_the_window_saves_the_checkbox_for_the_next_start()
        {
            Assert.True(Saved_And_Started_Again(true, form => form.Close()));
            Assert.False(Saved_And_Started_Again(false, form => form.Close()));
        }

        [Fact]
        public void Close_button_closes_the_window()
        {
            bool bSaved;
            using (frm_Main form = new frm_Main())
                bSaved = Stand.All(form).OfType<CheckBox>().Single().Checked;
            // The box is set to the opposite of what is saved now, so the assertion fails if
            // closing through the button saved nothing.
            Assert.Equal(!bSaved, Saved_And_Started_Again(!bSaved, form => Stand.All(form).OfType<Button>().Single(button => button.Text == "Close").PerformClick()));
        }
    }
}
