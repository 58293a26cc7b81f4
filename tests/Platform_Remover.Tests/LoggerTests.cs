/*
 * Exercises wwLog and its helpers through what they leave behind: lines captured by Stand.Logged,
 * Application event log entries, files under a per-test folder, and return values. Lines and Equal
 * turn captured lines into level, identity name and message, and compare them as tab-joined
 * strings. Tests that change shared state (the Logger InstallPath, the debug log drive and path,
 * int_DiagnosticLogging, MONO_EVENTLOG_TYPE) put it back in a finally block. The Stand collection
 * keeps these classes from running in parallel against the same machine. Each instance gets its
 * own sDir and guid, so files and event sources from different tests do not mix.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Logger_Ultimate;
using Xunit;

namespace Platform_Remover.Tests
{
    [Collection("Stand")]
    public class LoggerTests
    {
        /// <summary>
        /// Four-digit year, two-digit month, day, hour, minute and second, then three-digit
        /// milliseconds.
        /// </summary>
        const string sStamp = @"\d{4}-\d\d-\d\d \d\d:\d\d:\d\d\.\d{3}";
        /// <summary>
        /// A fresh folder for each test instance; the N format gives 32 hex digits with no hyphens.
        /// </summary>
        readonly string sDir = Path.Combine(Stand.Dir, Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Passed as the session id to every wwLog here; its first seven characters also prefix
        /// release file names, as sSession builds them.
        /// </summary>
        readonly Guid guid = Guid.NewGuid();

        /// <summary>The stand-in logger's lines written while the action ran: level, identity name, message.</summary>
        static string[][] Lines(Action action)
        {
            // Dropping the first tab field leaves three fields per line, which the tests index as
            // 0, 1 and 2.
            return Stand.Logged(action).Select(line => line.Split('\t').Skip(1).ToArray()).ToArray();
        }

        static void Equal(string[][] expected, string[][] actual)
        {
            // Joining each line with tabs lets a failed Assert.Equal show the differing line as
            // plain text instead of a nested array.
            Assert.Equal(expected.Select(line => string.Join("\t", line)), actual.Select(line => string.Join("\t", line)));
        }

        // Native logging.

        [Fact]
        public void Constructors_register_and_name_their_identity_with_the_native_logger()
        {
            // Order matters here. The name-only log writes N1 first. The guid-only log then
            // registers under DEFAULT2 with LogIni01. The log with both registers under Both with
            // LogIni02 before its own two lines.
            string[][] lines = Lines(() =>
            {
                wwLog byName = new wwLog("ByName");
                byName.Info("by name", "N1");
                new wwLog(guid);
                wwLog both = new wwLog("Both", guid);
                both.Warning("careful", "W1");
                both.Error("broken", "E1");
            });

            Assert.Equal(new[] { "Info", "ByName", "N1 | by name" }, lines[0]);
            Assert.Equal("DEFAULT2", lines[1][1]);
            Assert.StartsWith("LogIni01 | -Log- AlarmGateway Logger initialized successfully hid = ", lines[1][2]);
            Assert.Equal("Both", lines[2][1]);
            Assert.StartsWith("LogIni02 | ", lines[2][2]);
            Assert.Equal(new[] { "Warning", "Both", "W1 | careful" }, lines[3]);
            Assert.Equal(new[] { "Error", "Both", "E1 | broken" }, lines[4]);
        }

        [Fact]
        public void Three_argument_forms_log_under_component_dot_part_and_two_argument_forms_go_back()
        {
            // A part given in a three-argument call does not stick: the next two-argument call
            // logs under the bare component again.
            wwLog log = new wwLog("Reader", guid);
            Equal(new[]
            {
                new[] { "Info", "Reader.Init", "I1 | a" },
                new[] { "Info", "Reader", "I2 | b" },
                new[] { "Warning", "Reader.Scan", "W1 | c" },
                new[] { "Error", "Reader.Close", "E1 | d" },
                new[] { "Warning", "Reader", "W2 | e" },
            }, Lines(() =>
            {
                log.Info("a", "Init", "I1");
                log.Info("b", "I2");
                log.Warning("c", "Scan", "W1");
                log.Error("d", "Close", "E1");
                log.Warning("e", "W2");
            }));
        }

        [Fact]
        public void Warning_and_Error_drop_null_or_empty_text()
        {
            wwLog log = new wwLog("Quiet", guid);
            // Null and empty text alike write nothing, and string_Last_Error stays null.
            Assert.Empty(Lines(() =>
            {
                log.Warning("", "W1");
                log.Warning(null, "Part", "W2");
                log.Error("", "Part", "E1");
                log.Error(null, "E2");
            }));
            Assert.Null(log.string_Last_Error);
        }

        // Last error and Exception_Adv.

        static Exception Thrown()
        {
            try
            {
                // The inner exception is attached so that the expected messages show both the
                // outer and the inner text.
                throw new InvalidOperationException("outer", new IOException("inner"));
            }
            catch (Exception ex)
            {
                return ex;
            }
        }

        [Fact]
        public void Error_and_Exception_Adv_set_the_last_error_and_raise_its_event_on_a_change()
        {
            wwLog log = new wwLog("Last", guid);
            Exception ex = Thrown();
            var raised = new System.Collections.Generic.List<string>();
            // Records every value the event carries, in the order raised.
            log.Eventstring_Last_Error += (o, e) => raised.Add(e.string_Last_Error);

            log.Error("m", "E1");
            // The same text as the call before, so string_Last_Error does not change and no event
            // is added.
            log.Error("m", "E1");
            // With a part, the value reads part, code, message with no trailing space, unlike the
            // "E1 | m " form.
            log.Error("m", "Part", "E2");
            // Only three values are expected in all, so this call with a part raises nothing,
            // while the one without a part below does.
            log.Exception_Adv("context", "Part", ex, "X2");
            log.Exception_Adv("context", ex, "X1");

            // The X1 value has nothing between "Exception info:" and "PDB info:", unlike the
            // logged line checked in the next test, which names the method.
            Assert.Equal(new[] { "E1 | m ", "Part | E2 | m", "X1 : Exception info:  PDB info: " + ex.StackTrace }, raised);
            Assert.Equal(raised.Last(), log.string_Last_Error);
        }

        [Fact]
        public void Exception_Adv_logs_the_exception_and_where_it_was_thrown()
        {
            wwLog log = new wwLog("Adv", guid);
            Exception ex = Thrown();
            // Built from the thrown exception, since TargetSite and StackTrace are known only at
            // run time.
            string sWhere = "Exception info: Method " + ex.TargetSite + " PDB info: " + ex.StackTrace;
            // The first line of each pair joins context, outer and inner messages with spaces. The
            // part form writes its second line with a leading space before X2.
            Equal(new[]
            {
                new[] { "Error", "Adv", "X1 | InvalidOperationException: context outer inner" },
                new[] { "Error", "Adv", "X1 : " + sWhere },
                new[] { "Error", "Adv.Part", "X2 | InvalidOperationException: context outer inner" },
                new[] { "Error", "Adv.Part", " X2 : " + sWhere },
            }, Lines(() =>
            {
                log.Exception_Adv("context", ex, "X1");
                log.Exception_Adv("context", "Part", ex, "X2");
            }));
        }

        // The Event Log fallback.

        [Fact]
        public void Without_LoggerDLL_messages_go_to_the_event_log()
        {
            // A source unique to this run, so the entries read back later belong only to this
            // test.
            string sSource = "Fallback" + guid.ToString("N");
            Directory.CreateDirectory(sDir);
            // An empty folder as InstallPath makes loading the logger fail. Messages then go to
            // the event log, and Lines captures nothing.
            Stand.Set_InstallPath(sDir + "/");
            try
            {
                wwLog log = new wwLog(sSource, guid);
                Assert.Empty(Lines(() =>
                {
                    log.Info("info text", "F1");
                    log.Warning("warning text", "Part", "F2");
                }));
            }
            finally
            {
                // Put back even if an assertion inside failed, so that later tests load the logger
                // again.
                Stand.Set_InstallPath(Stand.LoggerDir + "/");
            }

            // One source, the component's: the part and the code go into the text.
            EventLogEntry[] entries = Event_Log_Entries(sSource);
            Assert.All(entries, entry => Assert.Equal(sSource, entry.Source));
            // The LoadLibrary failure entry names the folder with the trailing slash set above.
            Assert.Contains(entries, entry => entry.InstanceId == 1999 && entry.Message.Contains("Failed LoadLibrary Path " + sDir + "/"));
            Assert.Contains(entries, entry => entry.EntryType == EventLogEntryType.Information && entry.InstanceId == 8002 && entry.Message == "F1 | info text");
            // The Error entry begins with the F1 message text followed directly by "Ex: ".
            Assert.Contains(entries, entry => entry.EntryType == EventLogEntryType.Error && entry.InstanceId == 9002 && entry.Message.StartsWith("F1 | info textEx: "));
            Assert.Contains(entries, entry => entry.Message == "Part : F2 | warning text");
        }

        static EventLogEntry[] Event_Log_Entries(string sSource)
        {
            // Matches by prefix, so sources that only start with the given name are counted too;
            // the whole Application log is read on every call.
            return new EventLog("Application").Entries.Cast<EventLogEntry>().Where(entry => entry.Source.StartsWith(sSource)).ToArray();
        }

        [Fact]
        public void Event_log_fallback_neither_loops_on_an_unreadable_InstallPath_nor_throws_when_it_cannot_write()
        {
            // An InstallPath that is no string: Initilize fails, and its Exception_Adv calls it
            // once more, not endlessly.
            string sSource = "Unreadable" + guid.ToString("N");
            // Stores an integer where a path string is read; the finally block writes the proper
            // path back.
            using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(Stand.LoggerKey))
                key.SetValue("InstallPath", 1);
            try
            {
                new wwLog(sSource, guid).Info("info text", "F1");
            }
            finally
            {
                Stand.Set_InstallPath(Stand.LoggerDir + "/");
            }
            EventLogEntry[] entries = Event_Log_Entries(sSource);
            // The failure is recorded with error -13, and the info message still reaches the event
            // log after it.
            Assert.Contains(entries, entry => entry.Message == "InitilizeFailed error -13");
            Assert.Contains(entries, entry => entry.InstanceId == 8002 && entry.Message == "F1 | info text");

            // An event log that this process can't write to, as for a user who may not register
            // a source, and no logger DLL: nothing is logged, and nothing is thrown.
            string sEventLog_Type = Environment.GetEnvironmentVariable("MONO_EVENTLOG_TYPE");
            Directory.CreateDirectory(sDir);
            Stand.Set_InstallPath(sDir + "/");
            // Sends Mono's event log under /proc, where nothing can be created, so every event log
            // write fails.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:/proc/eventlog");
            try
            {
                // There is no assertion: the test passes as long as none of these calls throws.
                wwLog log = new wwLog("NoRights", guid);
                log.Info("info text", "Part", "F1");
                log.Info("info text", "F2");
                log.Warning("warning text", "F3");
                log.Error("error text", "Part", "F4");
                log.Exception_Adv("context", Thrown(), "F5");
            }
            finally
            {
                // If the variable was unset before, the null read above removes it again.
                Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", sEventLog_Type);
                Stand.Set_InstallPath(Stand.LoggerDir + "/");
            }
        }

        // Diagnostic flags.

        [Fact]
        public void Diagnostic_flags_gate_their_logging_and_record_their_changes()
        {
            wwLog log = new wwLog("Flags", guid);
            // General logs only on a real change, so its second true writes nothing. WWAlarms logs
            // LF200 on every set to true, even a repeated one, under Flags.Flag and with the name
            // WWEvents.
            Equal(new[]
            {
                new[] { "Info", "Flags", "LF01 | Diagnostic Flag General is enabled." },
                new[] { "Info", "Flags", "LF02 | Diagnostic Flag General is disabled." },
                new[] { "Info", "Flags.Flag", "LF200 | Diagnostic Flag WWEvents is enabled." },
                new[] { "Info", "Flags.Flag", "LF200 | Diagnostic Flag WWEvents is enabled." },
                new[] { "Info", "Flags.Flag", "LF201 | Diagnostic Flag WWEvents is disabled." },
            }, Lines(() =>
            {
                log.bool_Is_LogFlag_General_Enabled = true;
                log.bool_Is_LogFlag_General_Enabled = true;
                log.bool_Is_LogFlag_General_Enabled = false;
                log.bool_Is_LogFlag_WWAlarms_Enabled = true;
                log.bool_Is_LogFlag_WWAlarms_Enabled = true;
                log.bool_Is_LogFlag_WWAlarms_Enabled = false;
            }));

            log.bool_Is_LogFlag_License_Enabled = true;
            log.bool_Is_LogFlag_Performance_Enabled = true;
            // Only License and Performance, set just above, answer true; General was switched off
            // before, and a zero flag gives false.
            Assert.Equal(new[] { false, false, false, true, false, true, false },
                new[] { LogFlags.General, LogFlags.UReason, LogFlags.WonderwareAlarm, LogFlags.License, LogFlags.WonderwareEvent, LogFlags.Performance, (LogFlags)0 }.Select(log.Log_This_Diagnostic));

            // A static value shared by all instances, so it is reset to 0 in finally. At level 2,
            // diagnostics 1 and 2 are logged and 3 is not.
            Log_To_Event_Viewer.int_DiagnosticLogging = 2;
            try
            {
                Log_To_Event_Viewer viewer = new Log_To_Event_Viewer("Flags");
                Assert.Equal(new[] { true, true, false }, new[] { 1, 2, 3 }.Select(viewer.Log_This_Diagnostic));
            }
            finally
            {
                Log_To_Event_Viewer.int_DiagnosticLogging = 0;
            }
        }

        // The release log.

        wwLog Release_Log(string sName)
        {
            // Release files go under sDir, and they are written only while bRelease_Log is true.
            wwLog log = new wwLog(sName, guid);
            log.sRelease_Log_Path = sDir;
            log.bRelease_Log = true;
            return log;
        }

        /// <summary>The prefix of a release file of this test's session.</summary>
        string sSession => guid.ToString().Substring(0, 7) + "__";

        string Release_File(string sComponent, string sExtra_Directory, string sFile)
        {
            // For example Rel, Extra and a file name give sDir/Rel/Extra/name.
            return Path.Combine(sDir, sComponent, sExtra_Directory, sFile);
        }

        [Fact]
        public void Release_log_writes_each_line_form_under_component_and_extra_directory()
        {
            wwLog log = Release_Log("Rel");
            foreach (string sExtension in new[] { "csv", "txt", "xml", "log" })
                log.Log_To_CSV_File_Release("c1", true, "line " + sExtension, "Extra", "file", sExtension, false);
            // False leaves out the session prefix, as the file_c2_0.csv name shows.
            log.Log_To_CSV_File_Release("c2", false, "no session", "Extra", "file", "csv", false);
            log.bRelease_Log = false;
            // With bRelease_Log off nothing is written, and the file is not even created.
            log.Log_To_CSV_File_Release("c3", false, "off", "Extra", "file", "csv", false);

            // A csv line is an underscore, the stamp, a space and a semicolon before the text. An
            // xml line wraps the stamp in <!-- and --!>. A txt or log line is the stamp, a space
            // and the text. Every file ends in the counter _0.
            Assert.Matches("^_" + sStamp + " ;line csv\n$", File.ReadAllText(Release_File("Rel", "Extra", sSession + "file_c1_0.csv")));
            Assert.Matches("^" + sStamp + " line txt\n$", File.ReadAllText(Release_File("Rel", "Extra", sSession + "file_c1_0.txt")));
            Assert.Matches("^<!--" + sStamp + " --!> line xml\n$", File.ReadAllText(Release_File("Rel", "Extra", sSession + "file_c1_0.xml")));
            Assert.Matches("^" + sStamp + " line log\n$", File.ReadAllText(Release_File("Rel", "Extra", sSession + "file_c1_0.log")));
            Assert.Matches("^_" + sStamp + " ;no session\n$", File.ReadAllText(Release_File("Rel", "Extra", "file_c2_0.csv")));
            Assert.False(File.Exists(Release_File("Rel", "Extra", "file_c3_0.csv")));
        }

        [Fact]
        public void Release_log_rolls_over_to_the_next_file_past_16435456_bytes()
        {
            wwLog log = Release_Log("Roll");
            string sFirst = Release_File("Roll", "Extra", "file_c_0.csv");
            Directory.CreateDirectory(Path.GetDirectoryName(sFirst));
            // The first file is made 16435457 bytes long, one byte past the size in the test's
            // name.
            using (FileStream fs = File.Create(sFirst))
                fs.SetLength(16435457);

            log.Log_To_CSV_File_Release("c", false, "found full", "Extra", "file", "csv", false);
            log.Log_To_CSV_File_Release("c", false, "next", "Extra", "file", "csv", false);

            // The first write still lands at the end of the oversized file; only the next write
            // goes to the _1 file.
            Assert.EndsWith(";found full\n", File.ReadAllText(sFirst));
            Assert.Matches("^_" + sStamp + " ;next\n$", File.ReadAllText(Release_File("Roll", "Extra", "file_c_1.csv")));
        }

        // The debug log file.

        [Fact]
        public void LogToFile_appends_stamped_lines_in_the_debug_folder_and_swallows_failures()
        {
            // These are static fields shared by every wwLog, so the old values are saved here and
            // restored in finally.
            string sDrive = wwLog.string_DebugLogDrive, sPath = wwLog.sDebugLogPath_Without_Drive_Letter;
            wwLog.string_DebugLogDrive = sDir;
            wwLog.sDebugLogPath_Without_Drive_Letter = @"\logs\";
            try
            {
                wwLog.LogToFile("first", "Extra", "debug.txt");
                wwLog.LogToFile("second", "Extra", "debug.txt");
                Assert.Matches("^" + sStamp + " first\n" + sStamp + " second\n$", File.ReadAllText(Path.Combine(sDir, "logs", "Extra", "debug.txt")));

                // A plain file named File takes the place of the directory that the next write
                // needs. That write must fail quietly and leave the file empty.
                File.WriteAllText(Path.Combine(sDir, "logs", "File"), "");
                wwLog.LogToFile("lost", "File", "debug.txt");
                Assert.Equal("", File.ReadAllText(Path.Combine(sDir, "logs", "File")));
            }
            finally
            {
                wwLog.string_DebugLogDrive = sDrive;
                wwLog.sDebugLogPath_Without_Drive_Letter = sPath;
            }
        }

        // Performance.

        [Fact]
        public void Performance_figures_are_returned_and_written_to_the_release_log()
        {
            wwLog log = Release_Log("Perf");
            string[][] lines = Lines(() =>
            {
                log.Start_To_Measure_CPU_Usage(false, 0);
                Assert.Matches(@"^CPU usage -?[\d.E+-]+ %$", log.get_Average_Cpu_Usage());
                Assert.Equal("Free RAM: 0 MB", log.getAvailableRAM());
            });
            // While General is off, the figures go only to the release files and nothing reaches
            // the native logger.
            Assert.Empty(lines);
            // The CPU and RAM lines go to the Performance folder, each under its own file name and
            // code.
            Assert.Matches("^_" + sStamp + @" ;Average cpu usage for period ; 0 ; Usage ; -?[\d.E+-]+\n$", File.ReadAllText(Release_File("Perf", "Performance", sSession + "cpu_cpu23_0.csv")));
            Assert.Matches("^_" + sStamp + " ;FreeRAM ; 0\n$", File.ReadAllText(Release_File("Perf", "Performance", sSession + "RAM_RAM23_0.csv")));

            log.bool_Is_LogFlag_General_Enabled = true;
            // With General on, the same reading of 0 MB also logs RAM73.
            Assert.Contains(Lines(() => log.getAvailableRAM()), line => line[2] == "RAM73 | Low RAM 0 is detected. Please, check Task manager processes that loads CPU");
        }

        [Fact]
        public void check_Pref_Status_samples_at_most_once_per_interval()
        {
            wwLog log = Release_Log("Pref");
            string sRAM_File = Release_File("Pref", "Performance", sSession + "RAM_RAM23_0.csv");
            // An hour between samples means the second call comes too soon and writes no new RAM
            // line.
            log.iCheck_Pref_Interval = 3600;
            log.check_Pref_Status();
            log.check_Pref_Status();
            Assert.Single(File.ReadAllLines(sRAM_File));

            // An interval of 0 and a 20 ms pause let the next call sample again, giving a second
            // line.
            log.iCheck_Pref_Interval = 0;
            System.Threading.Thread.Sleep(20);
            log.check_Pref_Status();
            Assert.Equal(2, File.ReadAllLines(sRAM_File).Length);
        }

        // RAM.

        [Fact]
        public void RAM_figures_come_from_the_machine_and_warn_below_the_threshold()
        {
            wwLog log = new wwLog("RAM", guid);
            // MemTotal is given in kB and divided by 1024. The range allows 1 MB either way, so a
            // value from another source that rounds differently still passes.
            ulong ulTotal_MB = ulong.Parse(Regex.Match(File.ReadAllText("/proc/meminfo"), @"MemTotal:\s+(\d+) kB").Groups[1].Value) / 1024;
            Assert.InRange(log.GetTotalRam_Value(), ulTotal_MB - 1, ulTotal_MB + 1);
            Assert.Equal(" Total installed RAM " + log.GetTotalRam_Value() + " (MB) ", log.GetTotalRam());
            ulong ulFree_MB = ulong.Parse(Regex.Match(log.GetFreeRam(), @"^ Free RAM (\d+) \(MB\) $").Groups[1].Value);
            Assert.InRange(ulFree_MB, 1UL, log.GetTotalRam_Value());

            // Free RAM is compared: at least 1 MB is free, and less than all that is installed.
            Assert.Empty(Lines(() => log.Get_RAM_State(true, 1)));
            string[][] lines = Lines(() => log.Get_RAM_State(true, log.GetTotalRam_Value()));
            Assert.Equal(new[] { "Warning", "RAM" }, lines.Single().Take(2));
            Assert.Matches(@"^RAM007 \| Low system memory  Free RAM \d+ \(MB\)  please close", lines.Single()[2]);
        }

        // Node facts.

        [Fact]
        public void Node_facts_name_the_OS_and_say_when_aaEngine_gives_no_version()
        {
            wwLog log = new wwLog("Facts", guid);
            // The expected text is a space, the OS version string, a colon between spaces, and the
            // platform.
            Assert.Equal(" " + Environment.OSVersion.VersionString + " : " + Environment.OSVersion.Platform, log.GetOSFriendlyName());

            // A process named aaEngine is started so that the lookup finds one; it is killed and
            // waited for whatever the assertion's outcome.
            using (Process engine = Stand.Start_Process("aaEngine"))
            {
                try
                {
                    // A Linux process carries no Windows version resource.
                    Assert.Equal("Failed to get aaEngine version info.", log.gaaEngine_Version_Info());
                }
                finally
                {
                    engine.Kill();
                    engine.WaitForExit();
                }
            }

            // Once found, the answer is kept and no process is looked at again.
            wwLog found = new wwLog("Facts", guid);
            // Sets the private cached field by reflection; the getter then returns it unchanged.
            typeof(wwLog).GetField("sEngine_Version_Info", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(found, " ProcessName aaEngine Product name P ProductVersion 1");
            Assert.Equal(" ProcessName aaEngine Product name P ProductVersion 1", found.gaaEngine_Version_Info());
        }

        // PDB_Copy.

        [Fact]
        public void PDB_Copy_copies_the_named_pdb_files_from_the_LanbeNix_folder_of_the_paths_drive()
        {
            // For a path from the root the drive is "/": MONO_IOMAP finds "/:\Program Files..." at "/:/Program Files/...".
            string sX86 = "/:/Program Files (x86)/ArchestrA/Framework/Bin/LanbeNix";
            string s32 = "/:/Program Files/ArchestrA/Framework/Bin/LanbeNix";
            string sApp = Path.Combine(sDir, "app", "MyApp.exe");
            string sApp32 = Path.Combine(sDir, "app32", "MyApp.exe");
            wwLog log = new wwLog("Pdb", guid);
            // Keeps only the first word of each captured message, the code.
            Func<string, string[]> Codes = sPath => Lines(() => log.PDB_Copy(sPath, "MyApp")).Select(line => line[2].Split(' ')[0]).ToArray();

            // Neither folder: with General off only PDB_320 is logged.
            Assert.Equal(new[] { "PDB_320 | Directory /:\\Program Files\\ArchestrA\\Framework\\Bin\\LanbeNix does not exists.32 bit system..." },
                Lines(() => log.PDB_Copy(sApp, "MyApp")).Select(line => line[2]));

            // Records whether /: already existed. If this test made it, cleanup removes it whole;
            // otherwise cleanup removes only the two LanbeNix folders.
            bool bMade = !Directory.Exists("/:");
            try
            {
                Directory.CreateDirectory(sX86);
                // Other.pdb does not start with MyApp and must not be copied.
                foreach (string sName in new[] { "MyApp.pdb", "MyApp_x.pdb", "Other.pdb" })
                    File.WriteAllText(Path.Combine(sX86, sName), sName);
                Directory.CreateDirectory(Path.GetDirectoryName(sApp));
                Directory.CreateDirectory(Path.GetDirectoryName(sApp32));
                log.bool_Is_LogFlag_General_Enabled = true;

                // The (x86) folder: every match is copied beside the path, and nothing else.
                Assert.Equal(new[] { "PDB_000", "PDB_10", "PDB_11", "PDB_12", "PDB_12" }, Codes(sApp));
                Assert.Equal(new[] { "MyApp.pdb", "MyApp_x.pdb" },
                    Directory.GetFiles(Path.GetDirectoryName(sApp)).Select(File.ReadAllText).OrderBy(s => s, StringComparer.Ordinal));

                // Copying again overwrites the copies.
                Assert.Equal(new[] { "PDB_000", "PDB_10", "PDB_11", "PDB_12", "PDB_12" }, Codes(sApp));

                // The 32-bit folder: only the first match is copied.
                Directory.CreateDirectory(Path.GetDirectoryName(s32));
                // Moving the folder leaves the (x86) path missing, so PDB_Copy turns to the 32-bit
                // folder.
                Directory.Move(sX86, s32);
                Assert.Equal(new[] { "PDB_000", "PDB_10", "PDB_3210", "PDB_3211", "PDB_3212" }, Codes(sApp32));
                Assert.StartsWith("MyApp", File.ReadAllText(Assert.Single(Directory.GetFiles(Path.GetDirectoryName(sApp32)))));
            }
            finally
            {
                foreach (string sMade in bMade ? new[] { "/:" } : new[] { sX86, s32 })
                    if (Directory.Exists(sMade))
                        Directory.Delete(sMade, true);
            }
        }
    }
}
