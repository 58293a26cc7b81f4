/*
 * Holds a component tag and a process-wide diagnostic level, and answers whether a requested log
 * level is enabled against that shared threshold.
 */
using System;
namespace Logger_Ultimate
{
    [System.Runtime.InteropServices.ComVisible(false) ]
    public class Log_To_Event_Viewer
    {
        // ---------- Constructors ---------- 
        # region "Constructors"

        public static int int_DiagnosticLogging;

        /// <summary>
        /// Static, so each new instance replaces the tag seen by all instances.
        /// </summary>
        private static string string_Tagname;
        public Log_To_Event_Viewer(string string_Component_Name_)
        {
            string_Tagname = string_Component_Name_;
        }

        public bool Log_This_Diagnostic(int int_Required_Log_Level)
        {
            // Inclusive check: with the level at 2, a required level of 2 passes and 3 fails.
            if (int_DiagnosticLogging >= int_Required_Log_Level)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private enum enum_Task_Category
        {
            General = 1,
            BuildTree_Thread ,
            Exception ,
        }

         #endregion
    }
}
