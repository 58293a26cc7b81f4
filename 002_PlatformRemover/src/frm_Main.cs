/*
 * Removes a platform registration from the local machine on a background worker and shows each
 * step in the logger panel. The Remove Platform button asks for confirmation, packs the shared
 * wwLog and the checkbox state into a parameter object and starts the worker. The worker deletes
 * the Platform and ClusterInformation subkeys under the Framework registry key, ends two named
 * processes, and can delete the SMC node list file. Each step reaches the UI thread as a
 * bgLogger_Progress through ReportProgress. The worker's boolean result decides whether the
 * success text is shown, and the checkbox state is kept in user settings.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using Microsoft.Win32;

using Logger_Ultimate;


namespace Platform_Remover
{
    /// <summary>
    /// Carries the values the worker needs, built on the UI thread so that the worker never reads
    /// form controls itself.
    /// </summary>
    public class class_Thread_WWAlarmDatabase_Parameters
    {
        public class_Thread_WWAlarmDatabase_Parameters(string sCall_ID, Logger_Ultimate.wwLog wwLog_, bool bRemove_SMC_Logger_Groups)
        {
            this.sCall_ID = sCall_ID;
            this.wwLog_ = wwLog_;
            
            // A snapshot of the checkbox taken at click time, so later clicks on the checkbox do
            // not change a run already in progress.
            this.bRemove_SMC_Logger_Groups = bRemove_SMC_Logger_Groups;
        }
        public string sCall_ID;
        
        public wwLog wwLog_;
        public bool bRemove_SMC_Logger_Groups;
    }
    /// <summary>
    /// Payload passed as UserState to ReportProgress; the ProgressChanged handler reads the
    /// message, its ID and the severity from it.
    /// </summary>
    public class bgLogger_Progress
    {
        public bgLogger_Progress(string sMsg, string sMsgID, enum_Log_Flag enum_Log_Flag_)
        {
            this.sMsg = sMsg;
            this.sMsgID = sMsgID;
            this.enum_Log_Flag_ = enum_Log_Flag_;
        }

        public string sMsg;
        public string sMsgID;
        public enum_Log_Flag enum_Log_Flag_;

        

    }

    public partial class frm_Main : Form
    {
        /// <summary>
        /// Created once in the constructor and handed both to the logger control and, through the
        /// parameter object, to the worker.
        /// </summary>
        private Logger_Ultimate.wwLog wwLog_;

        

        /// <summary>
        /// Runs on the worker thread and sets e.Result to true when all steps finish, or to false
        /// when any of them throws an exception that reaches the outer catch.
        /// </summary>
        private void Remove_Platform(BackgroundWorker BackgroundWorker_Sender, DoWorkEventArgs e, class_Thread_WWAlarmDatabase_Parameters class_Thread_WWAlarmDatabase_Parameters_)
        {
            // The reflected name, here "Remove_Platform", is used as the source label for wwLog
            // entries.
            string sMethod = MethodBase.GetCurrentMethod().Name;
            try
            {
                

                wwLog wwLog_ = class_Thread_WWAlarmDatabase_Parameters_.wwLog_;
                


                RegistryKey registryKey;
                // The key under Wow6432Node is tried first, and finding it is what selects the
                // 64-bit branch; the path without Wow6432Node is opened only when this one does
                // not exist.
                string sPlatformKey64 = @"SOFTWARE\Wow6432Node\ArchestrA\Framework";
                
                registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(sPlatformKey64, RegistryKeyPermissionCheck.ReadWriteSubTree);
                // If the Wow6432Node key exists but has no Platform subkey, nothing is deleted and
                // the 32-bit path is not tried.
                if (registryKey != null)
                {
                    Report_Progress_To_Local_Logger_Control(BackgroundWorker_Sender, "64-bit OS: Platform key found " + sPlatformKey64, "regD0", enum_Log_Flag.Info, 1);
                    try
                    {
                        
                        // DeleteSubKeyTree throws when the subkey is missing, so presence is
                        // checked first, by name, so that no handle to the subkey stays open.
                        if (registryKey.GetSubKeyNames().Contains("Platform", StringComparer.OrdinalIgnoreCase))
                        {
                            registryKey.DeleteSubKeyTree("Platform");
                            Report_Progress_To_Local_Logger_Control(BackgroundWorker_Sender, "64Bit OS: Deleted registry key.." + sPlatformKey64 + " successfully", "regD1", enum_Log_Flag.Info, 2);

                        }
                        registryKey.Close();

                    }
                    catch (Exception ex)
                    {
                        // Errors here are written to wwLog, then the outer catch shows them in the
                        // panel and ends the run with the result false.
                        registryKey.Close();
                        wwLog_.Exception_Adv(sMethod, sMethod, ex, "CV149");
                        // The bare throw keeps the original stack trace, which the outer catch
                        // prints.
                        throw;
                    }
                }
                else
                {
                    string sPlatformKey32 = @"SOFTWARE\ArchestrA\Framework";
                    
                    Report_Progress_To_Local_Logger_Control(BackgroundWorker_Sender, "32-bit OS: found key " + sPlatformKey32, "regD3", enum_Log_Flag.Info, 3);
                    // OpenSubKey returns null when this key is also missing, and then the step is
                    // skipped without a message or an error.
                    registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(sPlatformKey32, RegistryKeyPermissionCheck.ReadWriteSubTree);
                    if (registryKey != null)
                    {
                        // Registry names are not case sensitive, so the name check ignores case to
                        // match how the registry itself looks up "Platform".
                        if (registryKey.GetSubKeyNames().Contains("Platform", StringComparer.OrdinalIgnoreCase))
                        {
                            
                            registryKey.DeleteSubKeyTree("Platform");
                            Report_Progress_To_Local_Logger_Control(BackgroundWorker_Sender, "32Bit OS: Deleted registry key.. " + sPlatformKey32 + @"\Platform successfully", "regD4", enum_Log_Flag.Info, 4);

                        }
                        registryKey.Close();
                    }
                }





                RegistryKey registryKeyClusterInformation;
                // The same Framework key is opened a second time, because the handle from the
                // Platform step has already been closed.
                string sClusterKey64 = @"SOFTWARE\Wow6432Node\ArchestrA\Framework";

                registryKeyClusterInformation = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(sClusterKey64, RegistryKeyPermissionCheck.ReadWriteSubTree);
                if (registryKeyClusterInformation != null)
                {
                    Report_Progress_To_Local_Logger_Control(BackgroundWorker_Sender, "64-bit OS: ClusterInformation found key " + sClusterKey64, "regD0", enum_Log_Flag.Info, 1);
                    

                    // Unlike the Platform step, errors here have no inner catch, so they go
                    // straight to the outer catch and end the run with false.
                    if (registryKeyClusterInformation.GetSubKeyNames().Contains("ClusterInformation", StringComparer.OrdinalIgnoreCase))
                    {
                        
                        registryKeyClusterInformation.DeleteSubKeyTree("ClusterInformation");
                        Report_Progress_To_Local_Logger_Control(BackgroundWorker_Sender, "64Bit OS: Deleted registry key.. " + sClusterKey64 + @"\ClusterInformation successfully", "regD5", enum_Log_Flag.Info, 4);
                    }
                    registryKeyClusterInformation.Close();
                }
                else
                {
                    string sPlatformKeyClusterInformation32 = @"SOFTWARE\ArchestrA\Framework";

                    registryKeyClusterInformation = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(sPlatformKeyClusterInformation32, RegistryKeyPermissionCheck.ReadWriteSubTree);
                    if (registryKeyClusterInformation != null)
                    {
                        if (registryKeyClusterInformation.GetSubKeyNames().Contains("ClusterInformation", StringComparer.OrdinalIgnoreCase))
                        {

                            registryKeyClusterInformation.DeleteSubKeyTree("ClusterInformation");
                            Report_Progress_To_Local_Logger_Control(BackgroundWorker_Sender, "32Bit OS: Deleted registry key.. " + sPlatformKeyClusterInformation32 + @"\ClusterInformation successfully", "regD6", enum_Log_Flag.Info, 4);

                        }
                        registryKeyClusterInformation.Close();
                    }
                }



                // Kill_Process catches its own errors, so a failed kill is only logged and the run
                // still goes on to the file step and can end with true.
                Kill_Process("aaBootstrap", BackgroundWorker_Sender, "aaBootstrap");
                Kill_Process("aaEngine", BackgroundWorker_Sender, "aaEngine");

                
                if (class_Thread_WWAlarmDatabase_Parameters_.bRemove_SMC_Logger_Groups)
                {

                    // CommonApplicationData is the machine-wide data folder; the relative path is
                    // appended to it with a backslash.
                    string sPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
                    sPath += @"\ArchestrA\SMC\NodeListManager.cfg";
                    // When the file is absent, this is reported as Info and the run still
                    // succeeds.
                    if (System.IO.File.Exists(sPath))
                    {
                        Report_Progress_To_Local_Logger_Control(BackgroundWorker_Sender, @"SMC Logger Nodes configuration file found at: " + sPath + " deleting...", "f55", enum_Log_Flag.Info, 6);
                        System.IO.File.Delete(sPath);
                    }
                    else
                    {
                        Report_Progress_To_Local_Logger_Control(BackgroundWorker_Sender, @"SMC Logger Nodes configuration file does not exist: " + sPath, "f56", enum_Log_Flag.Info, 5);

                    }
                }

                // Reached only when no exception escaped the steps above; the completion handler
                // shows the success text only for this value.
                e.Result = true;

            }
            catch (Exception ex)
            {
                
                // The message, the failing method and the stack trace are sent as one Exception
                // entry, which the progress handler writes as an Error.
                Report_Progress_To_Local_Logger_Control(BackgroundWorker_Sender, ex.Message + " Method " + ex.TargetSite + " PDB info: " + ex.StackTrace, "PRem99", enum_Log_Flag.Exception, 1);

                e.Result = false;
            }
        }

        /// <summary>
        /// Looks up processes by name without the .exe extension and kills every match, sending two
        /// progress messages for each one.
        /// </summary>
        private void Kill_Process(string sCall_ID, BackgroundWorker BackgroundWorker_Sender, string sProcessName)
        {
            

            try
            {

                var p = System.Diagnostics.Process.GetProcessesByName(sProcessName);
                // With no match, a single Info message is sent and nothing is killed.
                if (p.Count() == 0)
                {
                    Report_Progress_To_Local_Logger_Control(BackgroundWorker_Sender, "No running process " + sProcessName + " is found on system...", "K27", enum_Log_Flag.Info, 4);
                    
                    return;
                }

                for (int i = 0; i < p.Count(); i++)
                {
                    Report_Progress_To_Local_Logger_Control(BackgroundWorker_Sender, sProcessName + " stopping with ID  " + p[i].Id + "...", "K28", enum_Log_Flag.Info, 4);
                    // If Kill throws, for example because access is denied or the process has
                    // already exited, the loop stops at this process and any remaining matches are
                    // left running; the catch below only logs the error.
                    p[i].Kill();
                    Report_Progress_To_Local_Logger_Control(BackgroundWorker_Sender, "Stopped " + sProcessName + " with ID  " + p[i].Id, "K28", enum_Log_Flag.Info, 4);
                }
            }
            catch (Exception ex)
            {
                
                Report_Progress_To_Local_Logger_Control(BackgroundWorker_Sender, ex.Message + " Method " + ex.TargetSite + " PDB info: " + ex.StackTrace, "PK99", enum_Log_Flag.Exception, 1);
            }



        }


        /// <summary>
        /// ReportProgress needs WorkerReportsProgress set to true on the worker, or it throws; the
        /// progress value is passed through as given.
        /// </summary>
        private void Report_Progress_To_Local_Logger_Control(BackgroundWorker BackgroundWorker_Sender, string sMsg, string sMsgID, enum_Log_Flag enum_Log_Flag_, int iProgress)
        {
            BackgroundWorker_Sender.ReportProgress(iProgress, new bgLogger_Progress(sMsg, sMsgID, enum_Log_Flag_));
        }

        

       


        public frm_Main()
        {
            InitializeComponent();

            // The version's Build number is taken as days after this start date, and its Revision
            // as half the seconds after midnight; for example Build 100 adds 100 days and Revision
            // 18000 adds 36000 seconds, that is 10 hours.
            DateTime StartDate = new DateTime(2000, 1, 1);
            DateTime StartDateTime_;
            int iBuild = Assembly.GetExecutingAssembly().GetName().Version.Build;
            StartDate = StartDate.AddDays(iBuild);
            StartDateTime_ = StartDate.AddSeconds(Assembly.GetExecutingAssembly().GetName().Version.Revision * 2);
            this.Text = this.Text + "    Version: " + Assembly.GetExecutingAssembly().GetName().Version.ToString() + "  Build date: " + StartDateTime_.ToShortDateString() + " : " + StartDateTime_.ToShortTimeString();




            // A fresh Guid is passed with every start of the form.
            wwLog_ = new wwLog("Platform Remover", Guid.NewGuid());
            this.ucAdvLogger1.Set_Component("Platform Remover", this.wwLog_);
            // Runs after InitializeComponent, so the saved setting replaces the designer's default
            // of checked.
            load();

            // Create a Font object for the text to be rendered.
            Font fnt = new Font("System", 10, System.Drawing.FontStyle.Bold);

            // Set the selected text font of the rich textbox control.
            richTextBox1.SelectionFont = fnt;
            richTextBox1.SelectionColor = Color.Black;
            // Setting SelectedText inserts the text at the caret with the current selection font
            // and color, so each of the three runs below keeps its own style.
            richTextBox1.SelectedText = "Platform remove completed successfully: ";


            Font fnt2 = new Font("System", 8, System.Drawing.FontStyle.Regular);
            richTextBox1.SelectionFont = fnt2;
            richTextBox1.SelectionColor = Color.Black;
            richTextBox1.SelectedText = Environment.NewLine + "Undeploy Platform instance with option 'On Failure Mark as Undeployed'and node is ready for new Platfom deployment. " + Environment.NewLine;

            Font fnt3 = new Font("System", 8, System.Drawing.FontStyle.Bold);
            richTextBox1.SelectionFont = fnt3;
            richTextBox1.SelectionColor = Color.Black;
            richTextBox1.SelectedText = "No PC restart is required.";





            // The tooltip is set up after the controls exist, since it attaches to the checkbox.
            set_ToolTips();
        }

        

        private void btn_Undeploy_Platform_Click(object sender, EventArgs e)
        {
            // Only OK starts the removal; Cancel or closing the dialog does nothing.
            DialogResult dialogResult = MessageBox.Show("Do you really want to remove platform?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

            if (dialogResult == System.Windows.Forms.DialogResult.OK)
            {
            
            // This runs on the UI thread, so the logger control is called directly rather than
            // through ReportProgress.
            ucAdvLogger1.Info("Starting undeploy thread...","T10");
            // The button stays off while the worker runs, since RunWorkerAsync throws while it is
            // busy. RunWorkerCompleted turns it on again.
            btn_Remove_Platform.Enabled = false;
            // The checkbox is read here on the UI thread, and its value travels to the worker
            // inside the parameter object.
            class_Thread_WWAlarmDatabase_Parameters class_Thread_WWAlarmDatabase_Parameters_ = new class_Thread_WWAlarmDatabase_Parameters("btn_Undeploy_Platform_Click",wwLog_, checkBox_Remove_SMC_Logger_Groups.Checked);

            // Start the asynchronous operation.
            bckgrdWorker_Undeploy.RunWorkerAsync(class_Thread_WWAlarmDatabase_Parameters_);
            }





        }

        /// <summary>
        /// Runs on a thread-pool thread; it must not touch form controls and reports only through
        /// ReportProgress.
        /// </summary>
        private void bckgrdWorker_Undeploy_DoWork(object sender, DoWorkEventArgs e)
        {
            // Get BackgroundWorker object from sender.
            BackgroundWorker BackgroundWorker_Sender = sender as BackgroundWorker;

            // The is check is also false for a null argument, and in that case e.Result stays
            // null.
            if (e.Argument is class_Thread_WWAlarmDatabase_Parameters)
            {
                class_Thread_WWAlarmDatabase_Parameters  class_Thread_WWAlarmDatabase_Parameters_ = (class_Thread_WWAlarmDatabase_Parameters)e.Argument;
                Remove_Platform(BackgroundWorker_Sender, e, class_Thread_WWAlarmDatabase_Parameters_);
            }
            else
            {
                // No result is set here, so the completion handler logs an error instead of
                // success or failure.
                Report_Progress_To_Local_Logger_Control(BackgroundWorker_Sender, "e.Argument is NOT class_Thread_WWAlarmDatabase_Parameters", "PRem99", enum_Log_Flag.Exception, 1);
            }
        }

        private void bckgrdWorker_Undeploy_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The button is re-enabled on every completion, whether the run succeeded or failed.
            btn_Remove_Platform.Enabled = true;
            // Result is a bool only when Remove_Platform ran; a null result means the worker
            // received an unexpected argument.
            if (e.Result is bool)
            {
                bool bResult = (bool)e.Result;

                if (bResult)
                {
                    ucAdvLogger1.Info("Platform remove finished successfully...","pr99");
                    // The success picture and text, hidden in the designer, are shown only after a
                    // run returns true and stay visible afterwards.
                    this.pictureBox1.Visible = true;
                    this.richTextBox1.Visible = true;

                }
                else
                {
                    ucAdvLogger1.Info("Platform remove failed...", "pr97");
                }
            }
            else
            {

                ucAdvLogger1.Error("Platform remove failed...", "pr98");

            }
        }

        /// <summary>
        /// BackgroundWorker raises this on the UI thread, so the logger control can be updated
        /// here; any state other than bgLogger_Progress is ignored.
        /// </summary>
        private void bckgrdWorker_Undeploy_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is bgLogger_Progress)
            {
                bgLogger_Progress bgLogger_Progress_ = (bgLogger_Progress)e.UserState;
                switch (bgLogger_Progress_.enum_Log_Flag_)
                {
                    case enum_Log_Flag.Info:
                        ucAdvLogger1.Info(bgLogger_Progress_.sMsg, bgLogger_Progress_.sMsgID);
                        break;

                    case enum_Log_Flag.Warning:
                        ucAdvLogger1.Warning(bgLogger_Progress_.sMsg, bgLogger_Progress_.sMsgID);
                        break;

                    case enum_Log_Flag.Error:
                        ucAdvLogger1.Error(bgLogger_Progress_.sMsg, bgLogger_Progress_.sMsgID);
                        break;

                    // Exception entries have no separate logger call and are written the same way
                    // as Error.
                    case enum_Log_Flag.Exception:
                        ucAdvLogger1.Error(bgLogger_Progress_.sMsg, bgLogger_Progress_.sMsgID);
                        break;


                }


            }



        }

       


        private void btn_CloseApplication_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void frm_Main_Load(object sender, EventArgs e)
        {

        }

        private void frm_Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Saving on FormClosing stores the checkbox state however the form is closed,
            // including through the Close button.
            save();
        }



        /// <summary>
        /// Sets up the tooltip on the checkbox; any error while doing so is written to wwLog and
        /// the form still opens.
        /// </summary>
        private void set_ToolTips()
        {

            string sMethod = MethodBase.GetCurrentMethod().Name;

            try
            {
                // Create the ToolTip and associate with the Form container.
                ToolTip toolTip1 = new ToolTip();

                // Set up the delays for the ToolTip.
                toolTip1.AutoPopDelay = 5000;

                // The tip appears after one second of hovering, reappears after half a second when
                // the pointer moves to another control, and stays for five seconds.
                toolTip1.InitialDelay = 1000;
                toolTip1.ReshowDelay = 500;
                // Force the ToolTip text to be displayed whether or not the form is active.
                toolTip1.ShowAlways = true;

                // Set up the ToolTip text for the Checkbox.
                toolTip1.SetToolTip(this.checkBox_Remove_SMC_Logger_Groups, "Removes all SMC logger groups.");
            
            }
            catch (Exception ex)
            {

                // Called from the constructor after wwLog_ has been assigned, so the log object
                // exists when this catch runs.
                wwLog_.Exception_Adv(sMethod, sMethod, ex, "CV149");
            }




        }

        private void load()
        {
            // The setting defaults to False, so on first start the checkbox is unchecked even
            // though the designer sets it checked.
            checkBox_Remove_SMC_Logger_Groups.Checked = Properties.Settings.Default.bRemove_SMC_Logger_Groups;
        }

        private void save()
        {
            Properties.Settings.Default.bRemove_SMC_Logger_Groups = checkBox_Remove_SMC_Logger_Groups.Checked;
            // Save writes the value to user-scoped settings, which is why it persists from one
            // start of the program to the next.
            Properties.Settings.Default.Save();
        }
    }

 
}
