/*
 * One log entry: severity, call identifier and text; severity codes run from Info 0 to Exception
 * 3.
 */
namespace AdvLogger
{
    #region "Using"

    using System;
    #endregion

    public struct AdvLogMessage
    {
        public enum_severity enum_severity_;
        public string sCallID;
        public string sMessage;
    }
    public enum enum_severity
    {
        Info = 0,
        Warning = 1,
        Error = 2,
        Exception = 3,
    }
}
