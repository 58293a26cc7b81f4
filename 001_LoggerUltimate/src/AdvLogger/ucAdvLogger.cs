/*
 * Shows log messages as colored rows in a details list view and also passes each message on to a
 * wwLog logger once one has been set. Every public logging method builds one row with the date, a
 * time with milliseconds, the current component name, a code and the message, then forwards the
 * message to the matching wwLog_ method. While no logger is set, each call adds a second white row
 * with a fixed code from WL01 to WL04 saying the message was not forwarded. The constructor logs a
 * start-up line, so that first entry always shows the default component and its fallback row.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Logger_Ultimate;
using System.Reflection;


namespace AdvLogger
{
    public partial class ucAdvLogger : UserControl
    {


        public ucAdvLogger()
        {
            InitializeComponent();
            // Turns the assembly version into a build time: Build counts days after the first of
            // January 2000 and Revision counts two-second steps after midnight, so Build 31 and
            // Revision 1800 add 31 days and 3600 seconds, one hour.
            DateTime dateTime_Release = new DateTime(2000, 1, 1).AddDays(System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Build).AddSeconds((System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.Revision * 2));

            string string_Version_Date = " Logger Control version: " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString() + "  date: " + dateTime_Release.ToShortDateString() + " : " + dateTime_Release.ToShortTimeString();

            Info("Initilized logger control " + string_Version_Date, "Ini01");
        }

        #region VARIABLES
        /// <summary>
        /// Shown in the Component column of every row; stays "default" until Set_Component is
        /// called.
        /// </summary>
        private string string_Component = "default";
        /// <summary>
        /// Null until Set_Component; while null, each logging call adds its own row plus the
        /// fallback row.
        /// </summary>
        private Logger_Ultimate.wwLog wwLog_;
        #endregion

        private void listView_Logger_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Replaces both the component name and the logger; rows already in the list keep their old
        /// component text, and passing a null logger brings back the fallback rows.
        /// </summary>
        public void Set_Component(string string_Component, Logger_Ultimate.wwLog wwLog_)
        {
            this.string_Component = string_Component;
            this.wwLog_ = wwLog_;
        }

        /// <summary>
        /// White row; subitems follow the designer's column order Date, Time, Component, Code,
        /// Message, so adding or moving a column means changing every logging method alike.
        /// </summary>
        public void Info(string string_Message, string sCode)
        {
            ListViewItem listViewItem_ = new ListViewItem();
            listViewItem_.BackColor = Color.White;
            listViewItem_.Text = DateTime.Now.ToShortDateString();
            // Milliseconds follow a space without padding, so 5 ms shows as a trailing 5, not 005;
            // the clock is read separately for each part of the row.
            listViewItem_.SubItems.Add(DateTime.Now.ToLongTimeString() + " " + DateTime.Now.Millisecond);
            listViewItem_.SubItems.Add(string_Component);
            listViewItem_.SubItems.Add(sCode);
            listViewItem_.SubItems.Add(string_Message);
            listView_Logger.Items.Add(listViewItem_);
            if (wwLog_ != null)
            {
                wwLog_.Info(string_Message, sCode);
            }
            else
            {
                // The fallback row is white whatever the level; only its code tells which method
                // found no logger.
                ListViewItem listViewItem2_ = new ListViewItem();
                listViewItem2_.BackColor = Color.White;
                listViewItem2_.Text = DateTime.Now.ToShortDateString();
                listViewItem2_.SubItems.Add(DateTime.Now.ToLongTimeString() + " " + DateTime.Now.Millisecond);
                listViewItem2_.SubItems.Add(string_Component);
                listViewItem2_.SubItems.Add("WL01");
                listViewItem2_.SubItems.Add("Failed to log to Wonderware logger wwLog_ == null");
                listView_Logger.Items.Add(listViewItem2_);
            }
        }

        public void Warning(string string_Message, string sCode)
        {
            ListViewItem listViewItem_ = new ListViewItem();
            // Yellow background marks warnings; otherwise the same steps as Info, with fallback
            // code WL02.
            listViewItem_.BackColor = Color.Yellow;
            listViewItem_.Text = DateTime.Now.ToShortDateString();
            listViewItem_.SubItems.Add(DateTime.Now.ToLongTimeString() + " " + DateTime.Now.Millisecond);
            listViewItem_.SubItems.Add(string_Component);
            listViewItem_.SubItems.Add(sCode);
            listViewItem_.SubItems.Add(string_Message);
            listView_Logger.Items.Add(listViewItem_);
            if (wwLog_ != null)
            {
                wwLog_.Warning(string_Message, sCode);
            }
            else
            {
                ListViewItem listViewItem2_ = new ListViewItem();
                listViewItem2_.BackColor = Color.White;
                listViewItem2_.Text = DateTime.Now.ToShortDateString();
                listViewItem2_.SubItems.Add(DateTime.Now.ToLongTimeString() + " " + DateTime.Now.Millisecond);
                listViewItem2_.SubItems.Add(string_Component);
                listViewItem2_.SubItems.Add("WL02");
                listViewItem2_.SubItems.Add("Failed to log to Wonderware logger wwLog_ == null");
                listView_Logger.Items.Add(listViewItem2_);
            }
        }

        public void Error(string string_Message, string sCode)
        {
            ListViewItem listViewItem_ = new ListViewItem();
            // Red background with white text marks errors; fallback code is WL03.
            listViewItem_.BackColor = Color.Red;
            listViewItem_.ForeColor = Color.White;
            listViewItem_.Text = DateTime.Now.ToShortDateString();
            listViewItem_.SubItems.Add(DateTime.Now.ToLongTimeString() + " " + DateTime.Now.Millisecond);
            listViewItem_.SubItems.Add(string_Component);
            listViewItem_.SubItems.Add(sCode);
            listViewItem_.SubItems.Add(string_Message);
            listView_Logger.Items.Add(listViewItem_);
            if (wwLog_ != null)
            {
                wwLog_.Error(string_Message, sCode);
            }
            else
            {
                ListViewItem listViewItem2_ = new ListViewItem();
                listViewItem2_.BackColor = Color.White;
                listViewItem2_.Text = DateTime.Now.ToShortDateString();
                listViewItem2_.SubItems.Add(DateTime.Now.ToLongTimeString() + " " + DateTime.Now.Millisecond);
                listViewItem2_.SubItems.Add(string_Component);
                listViewItem2_.SubItems.Add("WL03");
                listViewItem2_.SubItems.Add("Failed to log to Wonderware logger wwLog_ == null");
                listView_Logger.Items.Add(listViewItem2_);
            }
        }

        /// <summary>
        /// Ex must not be null, since its TargetSite and StackTrace are read before the row is
        /// added.
        /// </summary>
        public void Exception(string string_Message, System.Exception Ex, string sCode)
        {
            ListViewItem listViewItem_ = new ListViewItem();
            listViewItem_.BackColor = Color.DarkRed;
            listViewItem_.ForeColor = Color.White;
            listViewItem_.Text = DateTime.Now.ToShortDateString();
            listViewItem_.SubItems.Add(DateTime.Now.ToLongTimeString() + " " + DateTime.Now.Millisecond);
            listViewItem_.SubItems.Add(string_Component);
            listViewItem_.SubItems.Add(sCode);
            // The message is extended here, so both the list row and the forwarded call carry the
            // method and stack trace text.
            string_Message = string_Message + " Method " + Ex.TargetSite + " PDB info: " + Ex.StackTrace;
            listViewItem_.SubItems.Add(string_Message);
            listView_Logger.Items.Add(listViewItem_);

            if (wwLog_ != null)
            {
                // Receives the already extended message as well as Ex itself.
                wwLog_.Exception_Adv(string_Message, Ex, sCode);
            }
            else
            {
                ListViewItem listViewItem2_ = new ListViewItem();
                listViewItem2_.BackColor = Color.White;
                listViewItem2_.Text = DateTime.Now.ToShortDateString();
                listViewItem2_.SubItems.Add(DateTime.Now.ToLongTimeString() + " " + DateTime.Now.Millisecond);
                listViewItem2_.SubItems.Add(string_Component);
                listViewItem2_.SubItems.Add("WL04");
                listViewItem2_.SubItems.Add("Failed to log to Wonderware logger wwLog_ == null");
                listView_Logger.Items.Add(listViewItem2_);
            }
        }
    }
}
