/*
 * Routes one component's messages to a native logger library, which is loaded at run time from an
 * install folder read from the registry, and falls back to the Windows Event Log whenever that
 * route throws. Initilize runs from the constructors and again at the start of every Info,
 * Warning, Error and Exception_Adv call, but it does nothing once ihIdentity holds the client id
 * that the library's registration export hands back. The component and procedure-part properties
 * build a dotted name, which is pushed to the library as the identity name. Diagnostic flags gate
 * the extra messages, and an interval timer drives CPU and free-RAM sampling that can also be
 * appended to size-rolled release files.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.IO;
using Microsoft.Win32;
using System.Security.Principal;
using System.ComponentModel;

using  System.Runtime.CompilerServices; // MethodImplOptions



using System.Windows.Forms;
namespace Logger_Ultimate
{
    /// <summary>
    /// Instances are kept out of COM. Each instance loads the library and registers its own client
    /// id, so two loggers in one process show up as two separate identities.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class wwLog
    {
        
         /// <summary>
         /// These are static and shared by every instance. LogToFile joins this drive letter, the
         /// path below and its extra directory, so "f" gives paths that start with "f:\logs\". A
         /// change here affects all later LogToFile calls in the process.
         /// </summary>
         public static string string_DebugLogDrive = "f";
         /// <summary>
         /// The path starts with the colon and ends with a backslash, so the drive letter goes
         /// straight in front of it and the extra directory straight after it.
         /// </summary>
         public static string sDebugLogPath_Without_Drive_Letter = @":\logs\ProductName_RunTime_DebugLogs\";

        // developers may change what is the name of license
        public static string string_License_Name = "none";



        private const int length = 10;
        /// <summary>
        /// Holds the seconds between performance samples taken by check_Pref_Status. It starts at
        /// 0, which lets a sample run on every call at which the clock has moved on since the
        /// previous sample.
        /// </summary>
        private int iCheck_Pref_Interval_; // seconds

        /// <summary>
        /// Each constructor replaces "_" with the first seven characters of a GUID's text, which
        /// are hex digits. Release files written with bUse_SessionGuID use this value as their name
        /// prefix.
        /// </summary>
        string string_Session_ID = "_";

        /// <summary>
        /// Start_To_Measure_CPU_Usage creates this counter read-only for the Process category's
        /// _Total instance. It stays unchanged when that creation fails, because the failure is
        /// swallowed.
        /// </summary>
        private PerformanceCounter PerformanceCounter_CPU_Load__Total;

        // counters
        System.Diagnostics.PerformanceCounter cpuCounter;
        /// <summary>
        /// ini_Pref_Counters builds these, first from each constructor and then lazily whenever a
        /// sampler finds one null. NextValue keeps state between calls on the same counter, so each
        /// instance samples its own series.
        /// </summary>
        System.Diagnostics.PerformanceCounter ramCounter;

        // datetin to check
        System.DateTime dt_Check_Pref_Time_ = System.DateTime.MinValue;

        #region MEMORYSTATUSEX
        /// <summary>
        /// The layout is sequential to match the Win32 memory-status structure. Because it is a
        /// class, the marshaler passes a pointer, and with [In, Out] it copies the filled fields
        /// back into the same object.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        [ComVisible(false)]
        public class MEMORYSTATUSEX
        {
            public uint dwLength;
            public uint dwMemoryLoad;
            public ulong ullTotalPhys;
            public ulong ullAvailPhys;
            public ulong ullTotalPageFile;
            public ulong ullAvailPageFile;
            public ulong ullTotalVirtual;
            public ulong ullAvailVirtual;
            public ulong ullAvailExtendedVirtual;
            public MEMORYSTATUSEX()
            {
                // The API requires dwLength to hold the structure size before the call, so every
                // new instance sets it here. The fields total 4 + 4 + 7 × 8 = 64 bytes.
                this.dwLength = (uint)Marshal.SizeOf(typeof(MEMORYSTATUSEX));
            }
        }
        /// <summary>
        /// Fills the passed object with byte counts; the RAM helpers turn ullTotalPhys and
        /// ullAvailPhys into megabytes. If the call fails, the counts keep their zero defaults and
        /// the helpers report 0 MB, not their failure text.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        public static extern bool GlobalMemoryStatusEx([In, Out] MEMORYSTATUSEX lpBuffer);
        #endregion // MEMORYSTATUSEX
        /// <summary>
        /// Performance check interval in seconds
        /// </summary>
        public int iCheck_Pref_Interval
        {
            get
            {
                return iCheck_Pref_Interval_;
            }

            set
            {
                // A value equal to the current one is neither logged nor stored. A real change is
                // logged only while the General flag is on, and it is stored either way.
                if (iCheck_Pref_Interval_ != value)
                {
                    if (Log_This_Diagnostic(LogFlags.General))
                    {
                        Info("iCheck_Pref_Interval changed from " + iCheck_Pref_Interval_ + " to " + value, "s:PREF39");
                    }

                    iCheck_Pref_Interval_ = value;
                }
            

            }

        }


        // datetin to check
        private System.DateTime dt_Check_Pref_Time
        {
            get
            {
                return dt_Check_Pref_Time_;
            }

            set
            {

                if (dt_Check_Pref_Time_ != value)
                {

                    dt_Check_Pref_Time_ = value;
                }
            }
        }

        /// <summary>
        /// Total installed RAM as text
        /// </summary>
        /// <returns></returns>
        public string GetTotalRam()
        {

            try
            {
                MEMORYSTATUSEX memStatus = new MEMORYSTATUSEX();
                GlobalMemoryStatusEx(memStatus);
                // Dividing by 1024 twice turns bytes into whole megabytes and drops the remainder.
                // For example, 17179869184 bytes gives 16384 MB, and 1048575 bytes gives 0 MB. The
                // spaces around the returned text let it be joined straight onto GetFreeRam's
                // text.
                ulong ulong_Total_RAM_MB = memStatus.ullTotalPhys / 1024 / 1024;
                return " Total installed RAM " + ulong_Total_RAM_MB + " (MB) ";
            }
            catch
            {
                // Any exception becomes this text, so callers that concatenate the result never
                // need to catch.
                return " Failed to get total RAM installed";
            }
        }

        /// <summary>
        /// Total installed RAM in MB
        /// </summary>
        /// <returns></returns>
        public ulong GetTotalRam_Value()
        {

            try
            {
                MEMORYSTATUSEX memStatus = new MEMORYSTATUSEX();
                GlobalMemoryStatusEx(memStatus);
                return memStatus.ullTotalPhys / 1024 / 1024;
            }
            catch
            {
                // 0 is the failure value here, and callers cannot tell it apart from a zero
                // reading from the API.
                return 0;
            }
        }

        /// <summary>
        /// Free RAM as text
        /// </summary>
        /// <returns></returns>
        public string GetFreeRam()
        {

            try
            {
                MEMORYSTATUSEX memStatus = new MEMORYSTATUSEX();
                GlobalMemoryStatusEx(memStatus);
                // Uses the same conversion as GetTotalRam, but on ullAvailPhys, the physical
                // memory that is free at the moment of the call.
                ulong ulong_Free_RAM_MB = memStatus.ullAvailPhys / 1024 / 1024;
                return " Free RAM " + ulong_Free_RAM_MB + " (MB) ";
            }
            catch
            {
                return "Failed to get free RAM";
            }
        }

        /// <summary>
        /// bool_Log_RAM_Warning
        /// ulong_Low_RAM
        /// </summary>
        /// <param name="bool_Log_RAM_Warning"></param>
        /// <param name="ulong_Low_RAM"></param>
    public void Get_RAM_State(bool bool_Log_RAM_Warning,  ulong ulong_Low_RAM)
			 {

			              // Every exception in this check is swallowed, including ones raised
			              // while logging, so this method never throws.
			              try
						  {
                // Free and total RAM are logged only with the General flag on. The low-memory
                // warning further down is not gated by any flag.
                if (Log_This_Diagnostic(LogFlags.General))
								{
                    Info(GetFreeRam() + GetTotalRam(), "RAM38");
								}

                MEMORYSTATUSEX memStatus = new MEMORYSTATUSEX();
                GlobalMemoryStatusEx(memStatus);
                // A fresh query gives a number to compare. With ulong_Low_RAM at 300, 250 MB free
                // gives the warning and 300 MB free does not. A threshold of 0 never warns,
                // because the value is unsigned.
                ulong ulong_Free_RAM = memStatus.ullAvailPhys / 1024 / 1024;
          // Compares free RAM in MB against the threshold.
          if (ulong_Free_RAM < ulong_Low_RAM)
                {
                    // GetFreeRam queries again to build the message, so the figure shown can
                    // differ slightly from the one that was compared.
                    Warning("Low system memory " + GetFreeRam() + " please close unnecessary programms to free system memory.", "RAM007");


                }
            }
						  catch 
						  {
				          }


		            }

        #region CPU_USAGE
        /// <summary>
        /// Creates the total-processor counter in PerformanceCounter_CPU_Load__Total. A failure,
        /// such as a missing counter category, is swallowed and leaves the field as it was.
        /// </summary>
        public void Start_To_Measure_CPU_Usage(bool bool_Log_RAM_Warning, ulong ulong_Low_RAM)
		   {
                try
				{
					PerformanceCounter_CPU_Load__Total = new PerformanceCounter("Process", "% Processor Time", "_Total", true);
                }
				catch
				{

				}
            }

        /// <summary>
        /// Creates both sampling counters: total processor time across all CPUs, and available
        /// memory in MB. An exception is swallowed. If the second constructor throws, cpuCounter is
        /// already set but ramCounter stays null.
        /// </summary>
        void ini_Pref_Counters()
        {
            try
            {
                cpuCounter = new System.Diagnostics.PerformanceCounter();
                cpuCounter.CategoryName = "Processor";
                cpuCounter.CounterName = "% Processor Time";
                cpuCounter.InstanceName = "_Total";

                ramCounter = new PerformanceCounter("Memory", "Available MBytes");
            }

            catch
            {
            }

        }


        public string get_Average_Cpu_Usage()
        {

            try
            {
                // This is a lazy retry: a counter that failed in the constructor is built again
                // here before the sample.
                if (cpuCounter == null)
                {
                    ini_Pref_Counters();
                }

                if (cpuCounter != null)
                {
                    // NextValue on a rate counter compares with the previous call on the same
                    // counter. So the first call returns 0, and each later call gives the average
                    // load since the last sample. When check_Pref_Status drives it, that period is
                    // about iCheck_Pref_Interval seconds.
                    float f_cpu_usage = cpuCounter.NextValue();

                    // A warning goes out only above 80 percent, so exactly 80 does not count, and
                    // only in General diagnostic mode.
                    if ((f_cpu_usage > 80) && Log_This_Diagnostic(LogFlags.General))
                    {
                        Warning("Diagnostic Mode On: High CPU usage " + f_cpu_usage + " % is detected. Please, check Task manager processes that loads CPU", "CPU73");
                    }

                    // Release log
                    if (bRelease_Log)
                    {
                        // The line "Average cpu usage for period ; <interval> ; Usage ; <value>"
                        // is appended to <session>__cpu_cpu23_<counter>.csv under the Performance
                        // directory.
                        Log_To_CSV_File_Release("cpu23", true, "Average cpu usage for period ; " + iCheck_Pref_Interval + " ; Usage ; " + f_cpu_usage, "Performance", "cpu", "csv",false);
                    }

                    return "CPU usage " + f_cpu_usage + " %";


                }

                // Reached when cpuCounter is still null after the retry in ini_Pref_Counters.
                return "Failed to get value1";
            }
            catch
            {

                // Any exception, whether from the counter or from logging, returns this text
                // instead.
                return "Failed to get value2";
            }
        }


        public string getAvailableRAM()
        {

            try
            {
                float ramAvivableMB = 0;



                // If ramCounter is still null after this retry, NextValue below throws, and the
                // catch turns that into the failure text.
                if (ramCounter == null)
                {
                    ini_Pref_Counters();

                }

                // Available MBytes is a plain gauge, so unlike the CPU counter its first reading
                // is already meaningful.
                ramAvivableMB = ramCounter.NextValue();



                // The fixed limit here is 300 MB, gated by the General flag. It is separate from
                // the ulong_Low_RAM threshold that Get_RAM_State takes.
                if ((ramAvivableMB < 300) && Log_This_Diagnostic(LogFlags.General))
                {
                    Warning("Low RAM " + ramAvivableMB + " is detected. Please, check Task manager processes that loads CPU", "RAM73");
                }


                    if(bRelease_Log)
                        {
                           // Appended to <session>__RAM_RAM23_<counter>.csv under Performance.
                           // This file uses the same big-file counter as the others.
                           Log_To_CSV_File_Release("RAM23" , true ,  "FreeRAM ; " + ramAvivableMB , "Performance" , "RAM" , "csv", false);
                        }


                return "Free RAM: " + ramAvivableMB + " MB";
            }

            catch
            {


                return "Failed to get value2";
            }
        }




        #endregion // CPU_USAGE

      

        /// <summary>
        /// Copies symbol files that match string_PDB_File_Name + "*.pdb" into the folder that holds
        /// string_fullPath, searching a fixed framework folder on the same drive. For
        /// "D:\App\bin\x.exe" and "Foo", the destination is "D:\App\bin". The search tries the
        /// folder under "D:\Program Files (x86)" first, then the one under "D:\Program Files", and
        /// matches names such as Foo.pdb or Foo.Extra.pdb. Existing files are overwritten, and
        /// every failure is caught and logged.
        /// </summary>
        public void PDB_Copy(string string_fullPath, string string_PDB_File_Name)
        {

            try
            {

                if (Log_This_Diagnostic(LogFlags.General))

                {
                    Info(" -------------- Exec PDB_Copy () string_fullPath = " + string_fullPath + " string_PDB_File_Name = " + string_PDB_File_Name + " -----------------------------", "PDB_000");
                }

                // The first character is taken as the drive letter. An empty or null path throws
                // into the catch. A UNC path yields "\", so neither folder is found.
                string string_Drive_Letter = string_fullPath.Substring(0, 1);
                string string_dest_folder = System.IO.Path.GetDirectoryName(string_fullPath); // targetFolder is only file path (without a filename)

                string string_source_folder = string_Drive_Letter + @":\Program Files (x86)\ArchestrA\Framework\Bin\LanbeNix";

                if (Directory.Exists(string_source_folder))
                {
                    string[] string_ListFiles = Directory.GetFiles(string_source_folder, string_PDB_File_Name + "*.pdb");

                    if (string_ListFiles != null && string_ListFiles.Length > 0)
                    {
                        if (Log_This_Diagnostic(LogFlags.General))
                        {
                            Info("Search result string_ListFiles[0]  = " + string_ListFiles[0], "PDB_10");

                            Info("Copying " + string_ListFiles[0] + " to " + string_dest_folder, "PDB_11");
                        }

                        // In this folder every match is copied, not only the first; the Info lines
                        // before the loop name only the first.
                        for (int i = 0; i < string_ListFiles.Length; i++)
                        {

                            // An existing target is overwritten. Any other failure goes to the
                            // catch, which logs it and stops the rest of the loop.
                            System.IO.File.Copy(string_ListFiles[i], string_dest_folder + @"\" + System.IO.Path.GetFileName(string_ListFiles[i]), true);

                            if (Log_This_Diagnostic(LogFlags.General))
                            {
                                Info("Successfully copied " + string_ListFiles[i] +  " to " +   string_dest_folder + " i = " +  i, "PDB_12");
                            }

                        }


                    }
                    else
                    {

                        if (Log_This_Diagnostic(LogFlags.General))
                        {
                            Info("Files " + string_PDB_File_Name + "*.pdb was not found.", "PDB_06");

                        }

                    }
                    // Once the first folder exists, the method ends here whether or not any files
                    // matched. So the second folder is tried only when the first one is missing.
                    return;
                }
                else  // test if 32 bit folder does not exists.
                {
                    if (Log_This_Diagnostic(LogFlags.General))
                    {
                        Info("Directory " + string_source_folder + " does not exists.32 bit system...", "PDB_10");

                    }

                    // This second location lacks the (x86) part. Here only the first match is
                    // copied, unlike the loop above.
                    string_source_folder = string_Drive_Letter + @":\Program Files\ArchestrA\Framework\Bin\LanbeNix";

                    if (Directory.Exists(string_source_folder))
                    {
                        string[] string_ListFiles = Directory.GetFiles(string_source_folder, string_PDB_File_Name + "*.pdb");

                        if (string_ListFiles != null && string_ListFiles.Length > 0)
                        {
                            if (Log_This_Diagnostic(LogFlags.General))
                            {
                                Info("Search result string_ListFiles[0]  = " + string_ListFiles[0], "PDB_3210");

                                Info("PDB_3211 : copying " + string_ListFiles[0] + " to " + string_dest_folder, "PDB_3211");
                            }

                            System.IO.File.Copy(string_ListFiles[0], string_dest_folder + @"\" + System.IO.Path.GetFileName(string_ListFiles[0]), true);

                            if (Log_This_Diagnostic(LogFlags.General))
                            {
                                Info("PDB_3212 : Successfully copied " + string_ListFiles[0] + " to " + string_dest_folder, "PDB_3212");
                            }
                        }
                        else
                        {
                            if (Log_This_Diagnostic(LogFlags.General))
                            {
                                Info("Files " + string_PDB_File_Name + "*.pdb was not found.", "PDB_3206");

                            }
                        }
                    }
                    else
                    {
                        // This Info is not gated by the General flag, so a missing second folder
                        // is always logged.
                        Info("Directory " + string_source_folder + " does not exists.32 bit system...", "PDB_320");
                    }


                }

            }
            catch (Exception exDebg)
            {
                // Logged regardless of the diagnostic flags, so no exception ever leaves this
                // method.
                Info("Failed to copy pdb file to " + exDebg.Message, "PDB_FE");
            }


        }


        public string GetOSFriendlyName()
        {
            try
            {
                OperatingSystem os = Environment.OSVersion;

                // The result has the shape " <VersionString> : <Platform>", with a leading space
                // so it can be concatenated.
                return " " + os.VersionString + " : " + os.Platform;

            }
            catch
            {
                return "Failed to get OS info...";

            }

        }
        #region Query library info

        /// <summary>
        /// Query aaEngine version info
        /// </summary>
        /// <returns></returns>
        public string gaaEngine_Version_Info()
        {

            // The method name serves as both the text and the part name for Exception_Adv when the
            // scan throws.
            String sMethName = System.Reflection.MethodBase.GetCurrentMethod().Name;

            try
            {
                // if have old value returnit immidetiately
                if (sEngine_Version_Info != null && sEngine_Version_Info.Length > 4)
                {
                    return sEngine_Version_Info;
                }

                // Every process on the machine is listed. With the release log on, each process is
                // visited and written out until the target is found.
                System.Diagnostics.Process[] RunningProcessList = Process.GetProcesses();

                foreach (Process proc in RunningProcessList)
                {




                    #region Release log

                    // Release log  maybe not necessary..
                    if (bRelease_Log)
                    {
                        try
                        {
                            if (proc != null)
                            {
                                if (proc.MainModule != null)
                                {
                                    if (proc.MainModule.FileVersionInfo != null)
                                    {
                                        if (proc.MainModule.FileVersionInfo.ProductName != null)
                                        {
                                            if (proc.MainModule.FileVersionInfo.ProductVersion != null)
                                            {
                                                // On every uncached call, one line per readable
                                                // process goes to
                                                // Info\<session>__Processes_Process23_<counter>.csv.
                                                // So that file grows by up to the number of
                                                // processes each time.
                                                Log_To_CSV_File_Release("Process23", true, "; ProcessName ; " + proc.ProcessName + "; Product name ;" + proc.MainModule.FileVersionInfo.ProductName + "; ProductVersion ;" + proc.MainModule.FileVersionInfo.ProductVersion, "Info", "Processes", "csv",false);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch
                        {
                            // MainModule throws for protected processes and for cross-bitness
                            // processes. Such a process is left out of the release log, and the
                            // scan goes on.
                        }
                    }
                    #endregion


                    if (proc != null)
                    {
                        // This is an exact, case-sensitive match on ProcessName, which has no .exe
                        // extension. The first match wins, and the loop returns at once, so later
                        // processes are neither logged nor checked.
                        if (proc.ProcessName == "aaEngine")
                        {
                            // This MainModule access has no inner try, unlike the release-log
                            // block above. So a denied access ends the whole scan in the outer
                            // catch and returns the failure text.
                            if (proc.MainModule != null)
                            {
                                if (proc.MainModule.FileVersionInfo != null)
                                {
                                    if (proc.MainModule.FileVersionInfo.ProductName != null)
                                    {
                                        if (proc.MainModule.FileVersionInfo.ProductVersion != null)
                                        {

                                            // The result is cached in the field, so later calls
                                            // return it straight away; its length is well over 4.
                                            sEngine_Version_Info = " ProcessName " + proc.ProcessName + " Product name " + proc.MainModule.FileVersionInfo.ProductName + " ProductVersion " + proc.MainModule.FileVersionInfo.ProductVersion;

                                            // Logged once per successful scan, regardless of the
                                            // diagnostic flags.
                                            Info(sEngine_Version_Info, "AE13");

                                            return sEngine_Version_Info;
                                        }
                                    }
                                }

                            }
                        }
                    }


                }

                // A failure is not kept, so the next call looks again.
                sEngine_Version_Info = null;
                return "Failed to get aaEngine version info.";
            }

            catch (Exception e)
            {
                sEngine_Version_Info = null;
                // Logged with the method name as the part name, which renames the library identity
                // to "<component>.gaaEngine_Version_Info".
                Exception_Adv(sMethName, sMethName, e, "aE92");

                return "Failed to get aaEngine version info.";
            }

        } // gaaEngine version


        /// <summary>
        /// The cache starts as the four-character text "null", so the Length &gt; 4 test fails
        /// until a real result is stored. After that, every call returns the cached text without
        /// scanning processes.
        /// </summary>
        string sEngine_Version_Info = "null";


        /// <summary>
        /// and other stuff
        /// </summary>
        public void check_Pref_Status()
        {
            String sMethName = System.Reflection.MethodBase.GetCurrentMethod().Name;

            try
            {
                // The timer is shared with any other caller of Is_Time_To_Run_Me on this instance.
                // With an interval of 60 and calls every 10 seconds, sampling runs on the first
                // call, and then on the first call more than 60 seconds after the previous sample.
                if (Is_Time_To_Run_Me(iCheck_Pref_Interval))          // v 1.14 
                {

                    // Both samplers run together, and their returned text is not kept. Their
                    // effect is the warnings and the release file lines they write.
                    get_Average_Cpu_Usage();

                   getAvailableRAM();

                }
            }
            catch (Exception e)
            {
                Exception_Adv(sMethName, sMethName, e, "Pref149");
            }



        }


        #endregion // Query library info

     

      
      

        #region GENERIC_UTILS

        /// <summary>
        /// Defaults to DateTime.MinValue, so for any non-negative interval the first
        /// Is_Time_To_Run_Me call returns true.
        /// </summary>
        DateTime DateTime_Last_Run;

        //------------------------------------------------------------------------------------------------\

        bool Is_Time_To_Run_Me(int int_Interval)
        {
            try
            {
                // CompareTo yields 1 only when Now is strictly later. With a last run at 10:00:00
                // and an interval of 60, it is false at exactly 10:01:00 and true just after.
                // AddSeconds throws when the result falls outside the DateTime range, as with a
                // negative interval from MinValue, and the catch then reports false.
                if (1 == DateTime.Now.CompareTo(DateTime_Last_Run.AddSeconds(int_Interval)))
                {
                    // The new start is the time of this check, not last run plus interval. So late
                    // calls push the schedule back rather than catching up.
                    DateTime_Last_Run = DateTime.Now;
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                Exception_Adv("Is_Time_To_Run_Me", e, "TH622");
                return false;
            }
        }
        // Delegate kohdan
        private Delegate_string_Last_Error delegate_string_Last_Error;
        // Event/tapahtuma
        public event Delegate_string_Last_Error Eventstring_Last_Error
        {
            // Synchronized locks the logger instance while a handler is added or removed, so
            // concurrent subscriptions do not lose each other's delegates.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { delegate_string_Last_Error += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { delegate_string_Last_Error -= value; }
        }

        /// <summary>
        /// Raises Eventstring_Last_Error synchronously on the caller's thread. Handlers receive a
        /// fresh object as sender, not this logger, so they must rely on the event arguments.
        /// </summary>
        public void On_string_Last_Error(EventArgs_string_Last_Error e)
        {
            if (delegate_string_Last_Error != null)
            {
                delegate_string_Last_Error(new object(), e);
            }
        }


        /// <summary>
        /// The backing field starts null, so the first error text always counts as a change.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        string _string_Last_Error = null;
        /// <summary>
        /// Last error code assigned by logger (format code, message)
        /// </summary>
        public string string_Last_Error
        {
            get
            {
                return _string_Last_Error;
            }

            set
            {
                // notify clients if value is changed
                if (_string_Last_Error != value)
                {

                    // The event fires only on a real change, so two identical error texts in a row
                    // raise it once. Its arguments carry the new text.
                    _string_Last_Error = value;
                
                      On_string_Last_Error(new EventArgs_string_Last_Error(value));

                }
            }


        }


        /// <summary>
        /// Holds the dotted name, "&lt;component&gt;" or "&lt;component&gt;.&lt;part&gt;", that was
        /// last pushed to the library as the identity name.
        /// </summary>
        string sComponent_FullName_ = null;
        /// <summary>
        /// Logger component name in wonderware log
        /// </summary>
        public string sComponent_FullName
        {
            get
            {
                return sComponent_FullName_;
            }

            set
            {

                try
                {
                    if (sComponent_FullName_ != value)
                    {
                        sComponent_FullName_ = value;
                        // Before load_LoggerDLL has resolved the export, this pointer is zero, so
                        // the name is only stored; load_LoggerDLL then sends sComponent itself.
                        // After loading, each change here is one call into the library.
                        if (iPtrSet_Identity_Name != IntPtr.Zero)
                        {
                            Set_Identity_Name setIdentityName = (Set_Identity_Name)Marshal.GetDelegateForFunctionPointer(iPtrSet_Identity_Name, typeof(Set_Identity_Name));
                            setIdentityName(ihIdentity, sComponent_FullName_);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Failures go to the Event Log under the source "Logger", not under the
                    // component's own source, and are not rethrown.
                    EventLog.WriteEntry("Logger", "Ex: " + ex.Message + sComponent_FullName);
                }
            }
        }

        string sComponent_ = null;
        /// <summary>
        /// Logger component name in wonderware log like NappiOhjaus, Config_File_Reader, Data_Export and others
        /// </summary>
        public string sComponent
        {
            get
            {
                return sComponent_;
            }

            set
            {

                try
                {
                    // The comparison is against the full name, not sComponent_. When a procedure
                    // part has made the full name "A.B", setting "A" again still resets the full
                    // name to "A", and clears the part, so that setting "B" again gives "A.B".
                    if (sComponent_FullName_ != value)
                    {
                        sComponent_ = value;
                        sComponent_ProcPart_ = null;
                        // Goes through the full-name setter, which also renames the library
                        // identity once the library is loaded.
                        sComponent_FullName = value;
                    }
                }
                catch (Exception ex)
                {
                    EventLog.WriteEntry("Logger", "Ex: " + ex.Message + sComponent);
                }
            }
        }

        string sComponent_ProcPart_ = null;
        /// <summary>
        /// Logger component logical part of program like Initialize_DLH, GetHolice and others
        /// </summary>
        public string sComponent_ProcPart
        {
            get
            {
                return sComponent_ProcPart_;
            }

            set
            {

                try
                {
                    // A part equal to the current one changes nothing. Otherwise the full name
                    // becomes component + "." + part, so "Pump" and "Init" give "Pump.Init". A
                    // null part gives "Pump.", because concatenating null adds nothing.
                    if (sComponent_ProcPart_ != value)
                    {
                        sComponent_ProcPart_ = value;
                        sComponent_FullName = sComponent + "." + sComponent_ProcPart;
                    }
                }
                catch (Exception ex)
                {
                    EventLog.WriteEntry("Logger", "Ex: " + ex.Message + sComponent_ProcPart);
                }
            }
        }


        #endregion // GENERIC_UTILS


        /// <summary>
        /// Sets the component name first, so that Initilize's load registers the client under that
        /// name; then come a fresh session id, the library load and the counters. A null tag gives
        /// the component "DEFAULT1".
        /// </summary>
        public wwLog(string string_Tagname_)
        {
            string sMethName = System.Reflection.MethodBase.GetCurrentMethod().Name;

            try
            {


               if (string_Tagname_ == null)
                {
                    sComponent = "DEFAULT1";
                }
                    else
                {
                    sComponent = string_Tagname_;
                }



                // Takes seven hex digits from a new GUID, for example "3f2a9c1" from "3f2a9c1e-…",
                // to use as the prefix of release file names.
                string_Session_ID = Guid.NewGuid().ToString().Substring(0, 7);

                // Initilize reports failure through its return code, not an exception. So a failed
                // load does not reach the catch below; later log calls retry it, and they use the
                // Event Log until the load succeeds.
                Initilize();
                ini_Pref_Counters();
            }
            catch (Exception e)
            {
                // Event id 787 marks this constructor's failure, and the stack trace follows the
                // "PDB info:" label.
                Write_Event_Log_Entry(sComponent, sMethName + "Failed to Ini logger error -999: Exception " + e.Message + " PDB info: " + e.StackTrace, EventLogEntryType.Error, 787);
            }

        }


        public wwLog(System.Guid Guid_Session_ID)
        {
            String sMethName = System.Reflection.MethodBase.GetCurrentMethod().Name;

            try
            {


               // On a new instance sComponent_ is still null at this point, so this constructor
               // names the component "DEFAULT2".
               if (sComponent_ == null)
                {
                    sComponent = "DEFAULT2";
                }
                    else
                {
                    sComponent = sComponent_;
                }

                string_Session_ID = Guid_Session_ID.ToString().Substring(0, 7);
                Initilize();
                 ini_Pref_Counters();
                // Written after Initilize whatever its return code. If the library is unavailable,
                // this Info goes to the Event Log instead, and hid shows 0.
                Info("-Log- AlarmGateway Logger initialized successfully hid = " + ihIdentity + " name " + sComponent, "LogIni01");
            }
            catch (Exception e)
            {
                Write_Event_Log_Entry(sComponent, sMethName + "Failed to Ini logger error -999: Exception " + e.Message + " PDB info: " + e.StackTrace, EventLogEntryType.Error, 757);
            }
        }
        /// <summary>
        /// Creates logger with component name and session id
        /// </summary>
        /// <param name="string_Tagname_"></param>
        /// <param name="Guid_Session_ID"></param>
        public wwLog(string string_Tagname_, System.Guid Guid_Session_ID)
        {
            String sMethName = System.Reflection.MethodBase.GetCurrentMethod().Name;

            try
            {
                // Sets the session id before the component, the reverse of the first constructor;
                // neither value depends on the other.
                string_Session_ID = Guid_Session_ID.ToString().Substring(0, 7);
                if (string_Tagname_ == null)
                {
                    sComponent = "DEFAULT3";
                }
                    else
                {
                    sComponent = string_Tagname_;
                }

                Initilize();
                ini_Pref_Counters();

                Info("-Log- AlarmGateway Logger initialized successfully hid = " + ihIdentity + " name " + sComponent, "LogIni02");
            }
            catch (Exception e)
            {
                Write_Event_Log_Entry(sComponent, sMethName + "Failed to Ini logger error -999: Exception " + e.Message + " PDB info: " + e.StackTrace, EventLogEntryType.Error, 788);
            }
        }


        // Diagnostic enable logging flags  
        /// <summary>
        /// Diagnostic enable logging flags 
        /// </summary>
        /// <param name="enum_LogFlag_To_Check"></param>
        /// <returns></returns>
        public bool Log_This_Diagnostic(LogFlags enum_LogFlag_To_Check)
        {
            // Diagnostic enable logging flags 
            switch (enum_LogFlag_To_Check)
            {
                // Each case returns the current value of its own flag property. A value without a
                // case returns false, so an unknown flag never enables logging.
                case LogFlags.General:
                    {
                        if (bool_Is_LogFlag_General_Enabled)
                        {

                            return true;
                        }
                        else
                        {

                            return false;
                        }
                        }     
                case LogFlags.License:
                    {
                        if (bool_Is_LogFlag_License_Enabled)
                        {

                            return true;
                        }
                        else
                        {

                            return false;
                        }
                    }
                case LogFlags.UReason:
                    {
                        if (bool_Is_LogFlag_UReason_Enabled)
                        {

                            return true;
                        }
                        else
                        {

                            return false;
                        }
                    }
                case LogFlags.WonderwareAlarm:
                    {
                        if (bool_Is_LogFlag_WWAlarms_Enabled)
                        {

                            return true;
                        }
                        else
                        {

                            return false;
                        }
                    }
                    
                case LogFlags.WonderwareEvent:
                    {
                        if (bool_Is_LogFlag_WWEvents_Enabled)
                        {

                            return true;
                        }
                        else
                        {

                            return false;
                        }
                    }

                    
                    case LogFlags.Performance:
                    {
                        if (bool_Is_LogFlag_Performance_Enabled)
                        {

                            return true;
                        }
                        else
                        {

                            return false;
                        }
                    }
                    default: return false;
            }

        }

        /// <summary>
        /// Info1
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="string_ID"></param>
        public void Info(string msg, string string_Component, string string_ID)
        {
            try
            {
                // Initilize runs before the empty check, so even a null message can start a
                // library load attempt while the identity is 0.
                Initilize();
                // Null or empty messages are dropped without any output.
                if (msg != null)
                {
                    if (msg.Length > 0)
                    {
                        // Renames the library identity to "<component>.<string_Component>" before
                        // writing. The name stays until something changes it.
                        sComponent_ProcPart = string_Component;
                        // The delegate is built on each call from the resolved export. If the
                        // library never loaded, the pointer is IntPtr.Zero, so
                        // GetDelegateForFunctionPointer throws and the catch takes over.
                        LogInfo logInfo = (LogInfo)Marshal.GetDelegateForFunctionPointer(iPtrLogInfo, typeof(LogInfo));
                        // The written line has the form "<ID> | <msg>", for example "RAM38 |
                        // <text>".
                        logInfo(ihIdentity, string.Format("{0} | {1}", string_ID, msg));
                    }
                }
            }
            catch (Exception ex)
            {
                // This fallback writes two event-log entries: the message itself as Information,
                // and then the failure reason as Error. Both go under the component's source, with
                // the part and ID in the text.
                Write_Event_Log_Entry(sComponent, string_Component + " : " + string_ID + " | " + msg, EventLogEntryType.Information, 8001);
                Write_Event_Log_Entry(sComponent, string_ID + " | " + msg + "Ex: " + ex.Message, EventLogEntryType.Error, 9001);
            }
        }

        /// <summary>
        /// The Event Log fallback. Each component has one source, since registering a new source
        /// takes admin rights. A write that fails all the same is dropped, so that the logger
        /// never throws to its caller.
        /// </summary>
        static void Write_Event_Log_Entry(string sSource, string sMsg, EventLogEntryType eventLogEntryType = EventLogEntryType.Information, int iEventID = 0)
        {
            try
            {
                EventLog.WriteEntry(sSource, sMsg, eventLogEntryType, iEventID);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Info2
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="string_ID"></param>
        public void Info(string msg, string string_ID)
        {
            try
            {
                Initilize();
                if (msg != null)
                {
                    if (msg.Length > 0)
                    {
                        // This is not a no-op: the sComponent setter compares with the full name.
                        // After a three-argument call has left "Pump.Init", this line resets the
                        // identity name to "Pump" and clears the part. When no part is set, it
                        // changes nothing.
                        sComponent = sComponent;
                        LogInfo logInfo = (LogInfo)Marshal.GetDelegateForFunctionPointer(iPtrLogInfo, typeof(LogInfo));
                        logInfo(ihIdentity, string.Format("{0} | {1}", string_ID, msg));
                    }
                }
            }
            catch (Exception ex)
            {
                // Uses the same two-entry fallback as the three-argument Info, but with event ids
                // 8002 and 9002 and no part name.
                Write_Event_Log_Entry(sComponent, string_ID + " | " + msg, EventLogEntryType.Information, 8002);
                Write_Event_Log_Entry(sComponent, string_ID + " | " + msg + "Ex: " + ex.Message, EventLogEntryType.Error, 9002);
            }
        }

        /// <summary>
        /// Warning1
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="string_ID"></param>
        public void Warning(string msg, string string_Component, string string_ID)
        {
            try
            {
                // Here Initilize runs only for a non-empty message, unlike in Info.
                if (msg != null)
                {
                    if (msg.Length > 0)
                    {
                        Initilize();
                        sComponent_ProcPart = string_Component;
                        LogWarning logWarning = (LogWarning)Marshal.GetDelegateForFunctionPointer(iPtrLogWarning, typeof(LogWarning));
                        logWarning(ihIdentity, string.Format("{0} | {1}", string_ID, msg));
                    }
                }
            }
            catch
            {
                // Writes a single Event Log entry with the default Information type and id 0, and
                // without the exception text.
                Write_Event_Log_Entry(sComponent, string_Component + " : " + string_ID + " | " + msg);
            }
        }

        /// <summary>
        ///  Warning2
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="string_ID"></param>
        public void Warning(string msg, string string_ID)
        {
            try
            {
                if (msg != null)
                {
                    if (msg.Length > 0)
                    {
                        Initilize();
                        // Resets a dotted identity name back to the bare component, as the
                        // two-argument Info does.
                        sComponent = sComponent;
                        LogWarning logWarning = (LogWarning)Marshal.GetDelegateForFunctionPointer(iPtrLogWarning, typeof(LogWarning));
                        logWarning(ihIdentity, string.Format("{0} | {1}", string_ID, msg));
                    }
                }
            }
            catch
            {
                Write_Event_Log_Entry(sComponent, string_ID + " | " + msg);
            }
        }

        /// <summary>
        /// Error1
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="string_ID"></param>
        public void Error(string msg, string string_Component, string string_ErrorCode)
        {
            try
            {
                if (msg != null)
                {
                    if (msg.Length > 0)
                    {
                        Initilize();
                        sComponent_ProcPart = string_Component;
                        LogError logError = (LogError)Marshal.GetDelegateForFunctionPointer(iPtrLogError, typeof(LogError));
                        // Writes to the library first. string_Last_Error is set only if that call
                        // returns, so an error that falls back to the Event Log does not raise
                        // Eventstring_Last_Error.
                        logError(ihIdentity, string.Format("{0} | {1}", string_ErrorCode, msg));

                        // The last-error text has the form "<part> | <code> | <msg>", for example
                        // "Init | E12 | open failed".
                        string_Last_Error = string.Format("{0} | {1} | {2}", string_Component, string_ErrorCode, msg);
                    }
                }
            }
            catch
            {
                Write_Event_Log_Entry(sComponent, string_Component + " : " + string_ErrorCode + " | " + msg);
            }
        }

        /// <summary>
        /// Error2
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="string_ID"></param>
        public void Error(string msg, string string_ErrorCode)
        {
            try
            {
                if (msg != null)
                {
                    if (msg.Length > 0)
                    {
                        Initilize();
                        sComponent = sComponent;
                        LogError logError = (LogError)Marshal.GetDelegateForFunctionPointer(iPtrLogError, typeof(LogError));
                        logError(ihIdentity, string.Format("{0} | {1}", string_ErrorCode, msg));
                        // The text has two parts, "<code> | <msg> ", with a trailing space. An
                        // identical repeat does not raise the event again.
                        string_Last_Error = string.Format("{0} | {1} ", string_ErrorCode, msg);
                    }
                }
            }
            catch
            {
                Write_Event_Log_Entry(sComponent, string_ErrorCode + " | " + msg);
            }
        }


        /// <summary>
        /// Exception_Adv
        /// </summary>
        /// <param name="string_Aditional_msg_to_ex"></param>
        /// <param name="ex"></param>
        /// <param name="string_ErrorCode"></param>
        public void Exception_Adv(string string_Aditional_msg_to_ex,  Exception ex, string string_ErrorCode)
        {
            try
            {
                Initilize();
                // Builds "<type>: <extra> <message> <inner message>". An IOException with extra
                // "Load" and message "Disk full" gives "IOException: Load Disk full". Only the
                // first inner exception's message is added.
                String string_Exception_Message = "";
               // Resets a dotted identity name to the bare component, as the two-argument Info
               // does.
               sComponent = sComponent;

                // A null ex throws here, and the outer catch logs that as "Exception in EAdv".
                if (ex.GetType() != null)
                {
                    string_Exception_Message += ex.GetType().Name + ":";
                }

                string_Exception_Message = string_Exception_Message + " " + string_Aditional_msg_to_ex;

                try
                {
                    string_Exception_Message = string_Exception_Message + " " + ex.Message;
                }
                catch
                {
                    string_Exception_Message += " Can not get data from ex.Message ";
                }
                if (ex.InnerException != null)
                {
                    string_Exception_Message = string_Exception_Message + " " + ex.InnerException.Message;
                }

                LogError logError = (LogError)Marshal.GetDelegateForFunctionPointer(iPtrLogError, typeof(LogError));

                logError(ihIdentity, string.Format("{0} | {1}", string_ErrorCode, string_Exception_Message));

                // The second library line gives the method that threw (TargetSite) and the stack
                // trace, under the same code.
                logError(ihIdentity, string.Format("{0} : Exception info: {1}", string_ErrorCode, "Method " + ex.TargetSite + " PDB info: " + ex.StackTrace));


                 // string_Last_Error gets the stack-trace line, not the message, so event handlers
                 // see where the failure happened.
                 string_Last_Error = string.Format("{0} : Exception info: {1}", string_ErrorCode, " PDB info: " + ex.StackTrace);

            }
            catch (Exception e1)
            {
                // Tries the library once more, with the secondary exception's message and then the
                // original text and code. If the library itself is the problem, this throws as
                // well.
                try
                {
                    LogError logError = (LogError)Marshal.GetDelegateForFunctionPointer(iPtrLogError, typeof(LogError));
                    logError(ihIdentity, "Exception in EAdv: " + e1.Message);
                    logError(ihIdentity, string.Format("{0} | {1}", string_Aditional_msg_to_ex, string_ErrorCode));
                }
                catch
                {
                    // As a last resort, writes to the Event Log under the component's source, or
                    // under "WASobject" when no component name is set.
                    if (sComponent != null && sComponent.Length > 0)
                        Write_Event_Log_Entry(sComponent, "Failed to log to WW logger.");
                    else
                        Write_Event_Log_Entry("WASobject", "Failed to log to WW logger.");
                }
            }
        }


        /// <summary>
        /// Exception_Adv
        /// </summary>
        /// <param name="string_Aditional_msg_to_ex"></param>
        /// <param name="ex"></param>
        /// <param name="string_ErrorCode"></param>
        public void Exception_Adv(string string_Aditional_msg_to_ex, string string_Component, Exception ex, string string_ErrorCode)
        {
            try
            {
                Initilize();
                String string_Exception_Message = "";

                if (ex.GetType() != null)
                {
                    string_Exception_Message += ex.GetType().Name + ":";
                }

                string_Exception_Message = string_Exception_Message + " " + string_Aditional_msg_to_ex;

                try
                {
                    string_Exception_Message = string_Exception_Message + " " + ex.Message;
                }
                catch
                {
                    string_Exception_Message += " Can not get data from ex.Message ";
                }
                if (ex.InnerException != null)
                {
                    string_Exception_Message = string_Exception_Message + " " + ex.InnerException.Message;
                }

                // The part is set after the text is built, so both library lines go out under
                // "<component>.<string_Component>". This overload leaves string_Last_Error
                // unchanged.
                sComponent_ProcPart = string_Component;
                LogError logError = (LogError)Marshal.GetDelegateForFunctionPointer(iPtrLogError, typeof(LogError));

                logError(ihIdentity, string.Format("{0} | {1}", string_ErrorCode, string_Exception_Message));

                logError(ihIdentity, string.Format(" {0} : Exception info: {1}", string_ErrorCode, "Method " + ex.TargetSite + " PDB info: " + ex.StackTrace));
            }
            catch (Exception e1)
            {
                // Retries the library as the other overload does, but drops a second failure
                // silently. Initilize and load_LoggerDLL call this overload from their catch
                // blocks, where the library may not be loaded.
                try
                {
                    LogError logError = (LogError)Marshal.GetDelegateForFunctionPointer(iPtrLogError, typeof(LogError));
                    logError(ihIdentity, "Exception in EAdv: " + e1.Message);
                    logError(ihIdentity, string.Format("{0} | {1}", string_Aditional_msg_to_ex, string_ErrorCode));
                }
                catch
                {


                }
            }
        }


        string sRelease_Log_Path_ = @"C:\DiaLogs"; 
        public string sRelease_Log_Path
        {
            get 
            {
                return sRelease_Log_Path_; 

            }
            set
            {
                // Without braces, the two ifs guard only the Info line; the assignment below runs
                // on every set.
                if (sRelease_Log_Path_ != value)
                    if (Log_This_Diagnostic(LogFlags.General))
                        Info("Changed sRelease_Log_Path from  " + sRelease_Log_Path_ + " to " + value, "Logger", "set:r30");

                sRelease_Log_Path_ = value;
            }

        }

        /// <summary>
        /// Off by default, and while it is off Log_To_CSV_File_Release writes nothing.
        /// </summary>
        bool bRelease_Log_;

        /// <summary>
        /// A single suffix counter, starting at 0, for every release file of this instance.
        /// </summary>
        long long_Big_File_Counter;


        public bool bRelease_Log
        {
            get { return bRelease_Log_; }
            set 
            { 

                // With the General flag on, every assignment is logged, even one that sets the
                // same value.
                if (Log_This_Diagnostic(LogFlags.General))
                    Info("Changed bRelease_Log from  " + bRelease_Log_ + " to " + value, "Logger", "set:r31");

                bRelease_Log_ = value; 
            
            }

        }
        // LogToFile
        public void Log_To_CSV_File_Release(string sCallID, bool bUse_SessionGuID, string sLogMsg, string sExtra_Directory, string sFileName, string sFile_Extension, bool bLog_To_SMC_Info)
        {

            // With the release log off, the call returns at once and nothing below runs.
            if (bRelease_Log)
            {
                // Builds the directory from the root, the bare component (not the dotted full
                // name) and the extra directory, for example "C:\DiaLogs\Pump\Performance".
                string string_Temp_Dir = sRelease_Log_Path +  @"\" + @sComponent   + @"\" + sExtra_Directory;

               // A failed CreateDirectory is ignored here. The StreamWriter below then throws, and
               // the catch ends the call.
               if (Directory.Exists(string_Temp_Dir) == false)
                  {
                          try
                          {
                                   Directory.CreateDirectory(string_Temp_Dir);
                          }

                          catch
                          {

                          }


                    }

              try
             {
                    if (bUse_SessionGuID)
                    {
                        // From here on the variable holds the file path:
                        // "<session>__<name>_<callId>_<counter>.<ext>", for example
                        // "3f2a9c1__cpu_cpu23_0.csv".
                        string_Temp_Dir = @string_Temp_Dir + @"\" + string_Session_ID + "__" + sFileName + "_" + @sCallID + "_" + long_Big_File_Counter + @"." + @sFile_Extension;
                       
                    }
                    else
                    {
                        // Without the session prefix, instances that share the same root and
                        // component append to the same file.
                        string_Temp_Dir = @string_Temp_Dir + @"\" + sFileName + "_" + @sCallID + "_" + long_Big_File_Counter + @"." + @sFile_Extension;
                       
                    }


                    FileInfo fi = new FileInfo(string_Temp_Dir);

                    // Once the current file exceeds 16435456 bytes, the counter goes up. This
                    // call's path is already built, so its line still lands in the big file, and
                    // the next call starts on "_1". Since the counter is shared, every other
                    // release file of this instance moves to the new suffix too.
                    if (fi.Exists)
                    {
                        if( fi.Length > 16435456)
                        {
                            long_Big_File_Counter++;
                        }

                    }


                    // The file opens in append mode and is closed each call, also when a write
                    // throws.
                    using (StreamWriter sw = new StreamWriter(@string_Temp_Dir, true)) // true for append
                    {
                   
                        // The extension picks the line layout, each with a yyyy-MM-dd HH:mm:ss.fff
                        // timestamp. csv adds a leading "_" and " ;" before the message, xml puts
                        // a comment-style prefix around the timestamp, and txt or any other
                        // extension writes "<time> <msg>".
                        switch (sFile_Extension)
                        {
                            case "csv":
                                {
                                    // A char plus a string concatenates here, giving "_<time>
                                    // ;<msg>".
                                    sw.WriteLine('_' + DateTime_With_Miliseconds(System.DateTime.Now)  + " ;" + sLogMsg);
                            break;
                        }

                            case "txt":
                                {
                                    sw.WriteLine(DateTime_With_Miliseconds(System.DateTime.Now)  + " " + sLogMsg);
                            break;
                        }

                            case "xml":
                                {
                                    sw.WriteLine(@"<!--" + DateTime_With_Miliseconds(System.DateTime.Now) + @" --!> " + sLogMsg);
                            break;
                        }

                            default:
                            {
                                    sw.WriteLine(DateTime_With_Miliseconds(System.DateTime.Now) + " " + sLogMsg);
                            break;
                            }


                        }
                    }

                }
                catch
                {
                    return; // any user should never get error popup from logger
                }
            }

        
        } // Log_To_CSV_File_Release




        /// <summary>
        /// Formats date time with milliseconds
        /// </summary>
        /// <param name="DateTime_To_Display"></param>
        /// <returns></returns>
        public string DateTime_With_Miliseconds(DateTime DateTime_To_Display) 
        {
                   // Uses a 24-hour clock and milliseconds zero-padded to three digits.
                   return DateTime_To_Display.ToString("yyyy-MM-dd HH:mm:ss.fff");

        }
            /// <summary>
            /// LogToFile
        /// </summary>
        /// <param name="sLogMsg"></param>     
        /// <param name="sExtraDir"></param>
        /// <param name="sFileName"></param>
        public static void LogToFile (string sLogMsg, string sExtraDir, string sFileName) 
		{
            // Debug log lines go under string_DebugLogDrive + sDebugLogPath_Without_Drive_Letter + sExtraDir.
            string string_Temp_Dir = string_DebugLogDrive + sDebugLogPath_Without_Drive_Letter + sExtraDir;

            // Any failure, whether creating the directory or opening the file, is swallowed, so
            // this static helper never throws.
            try
            {
                if (Directory.Exists(string_Temp_Dir) == false)
                {
                    Directory.CreateDirectory(string_Temp_Dir);
                }

                // sFileName is used as given, extension included. Each call appends one line and
                // then closes the file.
                using (StreamWriter sw = new StreamWriter(string_Temp_Dir + @"\" + sFileName, true)) // true for append
                {
                    sw.WriteLine(System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + sLogMsg);
                }
            }
            catch
            {
                return; // any user should never get error popup from logger
            }
        }



        #region LogFlag
        /// <summary>
        /// The General flag gates most of the extra Info and Warning lines in this class. Every
        /// flag starts false.
        /// </summary>
        protected bool bool_Is_LogFlag_General_Enabled_ = false;
        public bool bool_Is_LogFlag_General_Enabled
        {
            get { return bool_Is_LogFlag_General_Enabled_; }
            set 
            {
                if (bool_Is_LogFlag_General_Enabled_ != value)
                {

                    bool_Is_LogFlag_General_Enabled_ = value;

                    // Both switching on and switching off are logged. This Info ignores the flags,
                    // so the off message is written too.
                    if (value)
                    {
                        Info("Diagnostic Flag General is enabled.", "LF01");
                    }
                    else
                    {
                        Info("Diagnostic Flag General is disabled.", "LF02");
                    }
                }
 
            }
        }


        /// <summary>
        /// License, UReason, WWEvents and Performance are plain stores with no logging;
        /// Log_This_Diagnostic reads them.
        /// </summary>
        protected bool bool_Is_LogFlag_License_Enabled_ = false;
        public bool bool_Is_LogFlag_License_Enabled
        {
            get { return bool_Is_LogFlag_License_Enabled_; }
            set { bool_Is_LogFlag_License_Enabled_ = value;}
        }

        protected bool bool_Is_LogFlag_UReason_Enabled_ = false;
        public bool bool_Is_LogFlag_UReason_Enabled
        {
            get { return bool_Is_LogFlag_UReason_Enabled_; }
            set { bool_Is_LogFlag_UReason_Enabled_ = value;}
        }

        protected bool bool_Is_LogFlag_WWAlarms_Enabled_ = false;
        public bool bool_Is_LogFlag_WWAlarms_Enabled
        {
            get { return bool_Is_LogFlag_WWAlarms_Enabled_; }
            set 
            {
                // Unlike the General flag, every assignment is logged, even an unchanged one. The
                // log goes through the three-argument Info, so the identity name becomes
                // "<component>.Flag".
                bool_Is_LogFlag_WWAlarms_Enabled_ = value;

                if (value)
                {
                    Info("Diagnostic Flag WWEvents is enabled.", "Flag" ,"LF200");
                }
                else
                {
                    Info("Diagnostic Flag WWEvents is disabled.", "Flag", "LF201");
                }

            }
        }
        protected bool bool_Is_LogFlag_WWEvents_Enabled_ = false;
        public bool bool_Is_LogFlag_WWEvents_Enabled
        {
            get { return bool_Is_LogFlag_WWEvents_Enabled_; }
            set { bool_Is_LogFlag_WWEvents_Enabled_ = value; }
        }

        protected bool bool_Is_LogFlag_Performance_Enabled_ = false;
        public bool bool_Is_LogFlag_Performance_Enabled
        {

            get { return bool_Is_LogFlag_Performance_Enabled_; }
            set { bool_Is_LogFlag_Performance_Enabled_ = value; }
        }

        #endregion

        
        #region INITIALIZE_COMMON_PART
        /// <summary>
        ///  Path of the logger DLL
        /// </summary>
        public string sLoggerDLL_Path = null;
        int ihIdentity = 0;
        // True while Initilize runs the setup, so that the Exception_Adv of its catch blocks,
        // which calls Initilize again, does not start the setup over.
        bool bInitilize_Running = false;

        /// <summary>
        /// Finds the library's install folder in the registry and loads the library. While
        /// ihIdentity is 0, every call, and so every log call, tries again. It returns 0 whatever
        /// load_LoggerDLL returns, and returns -13 only from its own catch.
        /// </summary>
        private int Initilize()
        {

            String sMethName = System.Reflection.MethodBase.GetCurrentMethod().Name;

            try
            {
                if (ihIdentity == 0 && !bInitilize_Running)
                {
                    bInitilize_Running = true;
                    // The 32-bit view of the key is read first, then the native one. InstallPath
                    // is joined to "LoggerDLL.dll" without a separator, so it must end in a
                    // backslash.
                    RegistryKey regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\ArchestrA\Framework\Logger");
                    if (regKey != null)
                    {
                        object path = regKey.GetValue("InstallPath");
                        // If neither the key nor the value is found, sLoggerDLL_Path stays null.
                        // LoadLibrary then receives just "LoggerDLL.dll" and leaves the lookup to
                        // the DLL search order.
                        if (path != null)
                            sLoggerDLL_Path = (string)path;
                    }
                    else
                    {
                        regKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\ArchestrA\Framework\Logger");
                        if (regKey != null)
                        {
                            object path = regKey.GetValue("InstallPath");
                            if (path != null)
                                sLoggerDLL_Path = (string)path;
                        }
                    }


                    load_LoggerDLL();
                    // Cleared after load_LoggerDLL returns. That method catches its own
                    // exceptions, so this line is also reached when it returns an error code.
                    bInitilize_Running = false;



                }
                return 0;
            }
            catch (Exception e)
            {
                // Exception_Adv calls Initilize again, and here ihIdentity is still 0, but
                // bInitilize_Running is still set, so that call returns at once.
                Exception_Adv(
                             sMethName, sMethName, e, "log39");
                // Cleared after Exception_Adv, so the nested Initilize call still sees the flag
                // set. A later log call may then try the setup again.
                bInitilize_Running = false;
                // This Event Log write is outside any try, so if it throws, Initilize throws to
                // its caller. Every caller in this class wraps the call in a try.
                EventLog.WriteEntry(sComponent, sMethName + "Failed error -13");
                return (-13);
            }





        }

        /// <summary>
        /// The module handle from LoadLibrary. It is zero until a load succeeds, and the finalizer
        /// frees it.
        /// </summary>
        IntPtr IntPtr_LoggerDLL;

        /// <summary>
        /// Addresses of the library's exports, resolved in load_LoggerDLL; each stays zero until it
        /// is found. A zero LogInfo, LogWarning or LogError pointer makes the matching log method
        /// fall back to the Event Log.
        /// </summary>
        IntPtr iPtrSet_Identity_Name;
        IntPtr iPtrSet_Register_Logger_Client;
        IntPtr iPtrLogInfo;
        IntPtr iPtrLogWarning;
        IntPtr iPtrLogError;

        /// <summary>
        /// load_LoggerDLL
        /// </summary>
        /// <returns></returns>
        private int load_LoggerDLL()
        {

            String sMethName = System.Reflection.MethodBase.GetCurrentMethod().Name;

            try
            {
                // Load the DLL into the .Net space
                IntPtr_LoggerDLL = NativeMethods.LoadLibrary(sLoggerDLL_Path + "LoggerDLL.dll");

                if (IntPtr_LoggerDLL == IntPtr.Zero)
                {
                    int errorCode = Marshal.GetLastWin32Error();
                    // Win32 error 193 is ERROR_BAD_EXE_FORMAT, which LoadLibrary reports when the
                    // DLL's bitness differs from the process's; the message hints at this. Both
                    // codes share event id 1192.
                    if (errorCode == 192 || errorCode == 193)
                    {
                        EventLog.WriteEntry(sComponent, sMethName + "Failed LoadLibrary Path " + sLoggerDLL_Path + " win32 Error: " + errorCode + " 64-bit OS?!", EventLogEntryType.Error, 1192);
                    }
                    else
                    {
                        EventLog.WriteEntry(sComponent, sMethName + "Failed LoadLibrary Path " + sLoggerDLL_Path + " win32 Error: " + errorCode, EventLogEntryType.Error, 1999);
                    }
                    // On every failure path ihIdentity stays 0, so the next log call repeats
                    // Initilize and this load.
                    return 1;
                }




                iPtrSet_Identity_Name = NativeMethods.GetProcAddress(IntPtr_LoggerDLL, "SETIDENTITYNAME");

                if (iPtrSet_Identity_Name == IntPtr.Zero)
                {
                    // Failure to load function pointer
                    // Get calling ResultCode
                    int intResultCode2 = Marshal.GetLastWin32Error();

                    EventLog.WriteEntry(sComponent, sMethName + "Failed SETIDENTITYNAME win32 Error: " + intResultCode2 + " IntPtr_LoggerDLL = " + IntPtr_LoggerDLL.ToString() + " path  " + sLoggerDLL_Path + @"LoggerDLL.dll", EventLogEntryType.Error, 2022);

                    return 2;
                }

                string spname = "REGISTERLOGGERCLIENT";
                iPtrSet_Register_Logger_Client = NativeMethods.GetProcAddress(IntPtr_LoggerDLL, spname);

                if (iPtrSet_Register_Logger_Client == IntPtr.Zero)
                {
                    // Failure to load function pointer

                    EventLog.WriteEntry(sComponent, sMethName + "Failed error -3", EventLogEntryType.Error, 3);
                    // Get calling ResultCode
                    int intResultCode = Marshal.GetLastWin32Error();

                    EventLog.WriteEntry(sComponent, sMethName + "Failed REGISTERLOGGERCLIENT win32 Error: " + intResultCode, EventLogEntryType.Error, 2023);

                    return 3;
                }


                spname = "LOGINFO";
                iPtrLogInfo = NativeMethods.GetProcAddress(IntPtr_LoggerDLL, spname);

                if (iPtrLogInfo == IntPtr.Zero)
                {
                    // Failure to load function pointer
                    EventLog.WriteEntry(sComponent, sMethName + "Failed error -4", EventLogEntryType.Error, 4);

                    // Get calling ResultCode
                    int intResultCode2 = Marshal.GetLastWin32Error();

                    EventLog.WriteEntry(sComponent, sMethName + "Failed LOGINFO win32 Error: " + intResultCode2, EventLogEntryType.Error, 2024);

                    return 4;
                }

                spname = "LOGWARNING";
                iPtrLogWarning = NativeMethods.GetProcAddress(IntPtr_LoggerDLL, spname);

                if (iPtrLogWarning == IntPtr.Zero)
                {
                    EventLog.WriteEntry(sComponent, sMethName + "Failed error -5", EventLogEntryType.Error, 5);

                    // Failure to load function pointer
                    // Get calling ResultCode
                    int intResultCode2 = Marshal.GetLastWin32Error();

                    EventLog.WriteEntry(sComponent, sMethName + "Failed function " + spname + "win32 Error: " + intResultCode2, EventLogEntryType.Error, 2025);

                    return 5;
                }

                spname = "LOGERROR";
                iPtrLogError = NativeMethods.GetProcAddress(IntPtr_LoggerDLL, spname);

                if (iPtrLogError == IntPtr.Zero)
                {
                    EventLog.WriteEntry(sComponent, sMethName + "Failed error -6", EventLogEntryType.Error, 6);

                    // Get calling ResultCode
                    int intResultCode2 = Marshal.GetLastWin32Error();

                    // Failure to load function pointer

                    EventLog.WriteEntry(sComponent, sMethName + "Failed function " + spname + "win32 Error: " + intResultCode2, EventLogEntryType.Error, 2026);

                    return 6;
                }

                if (iPtrSet_Register_Logger_Client != IntPtr.Zero)
                {
                    RegisterLoggerClient registerLoggerClient = (RegisterLoggerClient)Marshal.GetDelegateForFunctionPointer(iPtrSet_Register_Logger_Client, typeof(RegisterLoggerClient));
                    // The client id is written into ihIdentity through the ref argument; from then
                    // on Initilize skips the setup.
                    registerLoggerClient(ref ihIdentity);
                }

                if (iPtrSet_Identity_Name != IntPtr.Zero)
                {
                    Set_Identity_Name setIdentityName = (Set_Identity_Name)Marshal.GetDelegateForFunctionPointer(iPtrSet_Identity_Name, typeof(Set_Identity_Name));
                    // Names the new client after sComponent, the bare component. A part set
                    // earlier takes effect on the next change to the full name.
                    setIdentityName(ihIdentity, sComponent);
                }
            }
            catch (Exception e)
            {
                // If the exception came from the naming call, registration has already set
                // ihIdentity, so no retry follows.
                Exception_Adv(
                             sMethName, sMethName, e, "log83");
                EventLog.WriteEntry(sComponent, sMethName + "Failed error -999", EventLogEntryType.Error, 999);
                return 999;
            }


            return 0;


        }

        /// <summary>
        /// Signatures for the exports. All use cdecl, pass the client id as a 32-bit int and
        /// marshal text as UTF-16 wide strings. They must match the exports' native signatures.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate int RegisterLoggerClient(ref int ihIdentity);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void Set_Identity_Name(Int32 ihIdentity, [MarshalAs(UnmanagedType.LPWStr)] string sComponent);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void LogInfo(Int32 ihIdentity, [MarshalAs(UnmanagedType.LPWStr)] string sMsg);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void LogWarning(Int32 ihIdentity, [MarshalAs(UnmanagedType.LPWStr)] string sMsg);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        private delegate void LogError(Int32 ihIdentity, [MarshalAs(UnmanagedType.LPWStr)] string sMsg);

        /// <summary>
        /// Numeric severities 1 to 4, for info, warning, error and exception messages.
        /// </summary>
        internal enum Log_Msg_Severity : int
        {
            Info = 1,
            Warning = 2,
            Error = 3,
            Exception = 4
        }

        #endregion INITIALIZE_COMMON_PART

        // Frees the logger DLL on finalization.
        ~wwLog()
        {

            // Each instance loaded the library itself, so each finalizer releases its own module
            // reference. Exceptions are swallowed, because an exception escaping a finalizer would
            // end the process.
            try
            {
                NativeMethods.FreeLibrary(IntPtr_LoggerDLL);
            }
            catch
            {
            }

        }


  


    } //wwLog
}
