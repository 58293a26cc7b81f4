using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Logger_Ultimate;
using Microsoft.Win32;
using Xunit;

namespace Platform_Remover.Tests
{
    /// <summary>
    /// Every test class joins this one collection: they share one registry, event log, logger
    /// file and node, and so run one at a time. It lays out Stand first and at its end removes the
    /// test run's folder.
    /// </summary>
    [CollectionDefinition("Stand")]
    public class Stand_Collection : ICollectionFixture<Stand_Collection>, IDisposable
    {
        public Stand_Collection()
        {
            // Before any test reads the registry.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Stand).TypeHandle);
        }

        public void Dispose()
        {
            Directory.Delete(Stand.Dir, true);
        }
    }

    /// <summary>
    /// The test run's own stand-in node: before anything reads Mono's registry or event log, both
    /// are pointed at a folder of this run, and the ArchestrA Logger's InstallPath at a copy of the
    /// stand-in LoggerDLL.dll, whose LoggerDLL.log the tests read back.
    /// </summary>
    static class Stand
    {
        public static readonly string Dir = Path.Combine(Path.GetTempPath(), "platform-remover-tests-" + Guid.NewGuid().ToString("N"));
        public static readonly string LoggerDir = Path.Combine(Dir, "logger");
        public const string LoggerKey = @"SOFTWARE\Wow6432Node\ArchestrA\Framework\Logger";

        static Stand()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Dir, "registry"));
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(Dir, "eventlog"));
            Directory.CreateDirectory(LoggerDir);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LoggerDLL.dll"), Path.Combine(LoggerDir, "LoggerDLL.dll"));
            Set_InstallPath(LoggerDir + "/");
        }

        public static void Set_InstallPath(string sPath)
        {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(LoggerKey))
                key.SetValue("InstallPath", sPath);
        }

        /// <summary>The lines that the stand-in logger wrote while the action ran.</summary>
        public static string[] Logged(Action action)
        {
            string sLog = Path.Combine(LoggerDir, "LoggerDLL.log");
            long lStart = File.Exists(sLog) ? new FileInfo(sLog).Length : 0;
            action();
            if (!File.Exists(sLog))
                return new string[0];
            using (FileStream fs = new FileStream(sLog, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                fs.Seek(lStart, SeekOrigin.Begin);
                return new StreamReader(fs).ReadToEnd().Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        /// <summary>Each row of the control's log list: date, time, component, code, message.</summary>
        public static List<string[]> Rows(Control control)
        {
            ListView listView = All(control).OfType<ListView>().Single();
            return listView.Items.Cast<ListViewItem>().Select(item => item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToList();
        }

        public static IEnumerable<Control> All(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control grandchild in All(child))
                    yield return grandchild;
            }
        }

        public static T Field<T>(object o, string sName)
        {
            return (T)o.GetType().GetField(sName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>
        /// Ticks the box or not, then runs the form's worker as the OK button of "Do you really want
        /// to remove platform?" does, pumping messages until its completion row is there.
        /// </summary>
        public static List<string[]> Remove_Platform(frm_Main form, bool bRemove_SMC_Logger_Groups)
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            CheckBox checkBox = All(form).OfType<CheckBox>().Single();
            checkBox.Checked = bRemove_SMC_Logger_Groups;
            int iRows = Rows(form).Count;
            Field<BackgroundWorker>(form, "bckgrdWorker_Undeploy").RunWorkerAsync(new class_Thread_WWAlarmDatabase_Parameters("btn_Undeploy_Platform_Click", Field<wwLog>(form, "wwLog_"), checkBox.Checked));
            Pump_Until(() => Rows(form).Skip(iRows).Any(row => row[3].StartsWith("pr9")));
            return Rows(form).Skip(iRows).ToList();
        }

        /// <summary>
        /// Clicks the button and answers the message box that it opens with the button of that
        /// text.
        /// </summary>
        public static void Click_And_Answer(Button button, string sAnswer)
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "MessageBoxForm");
                    if (box != null)
                    {
                        timer.Stop();
                        All(box).OfType<Button>().Single(b => b.Text == sAnswer).PerformClick();
                    }
                };
                timer.Start();
                button.PerformClick();
            }
        }

        /// <summary>A copy of sleep running under an ArchestrA process name.</summary>
        public static Process Start_Process(string sName)
        {
            string sPath = Path.Combine(Dir, sName);
            if (!File.Exists(sPath))
                File.Copy("/bin/sleep", sPath);
            return Process.Start(new ProcessStartInfo(sPath, "120") { UseShellExecute = false });
        }

        /// <summary>Pumps the calling thread's messages until the condition holds.</summary>
        public static void Pump_Until(Func<bool> condition)
        {
            Stopwatch stopwatch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(stopwatch.Elapsed < TimeSpan.FromSeconds(60), "timed out");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
