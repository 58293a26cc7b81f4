/*
 * Declares an event delegate carrying a last-error argument and an enumeration of log categories
 * numbered from 1.
 */
namespace Logger_Ultimate
{
    public delegate void Delegate_string_Last_Error(object o, EventArgs_string_Last_Error e);


    [System.Runtime.InteropServices.ComVisible(false)]
    public enum LogFlags
    {
        General = 1,
        UReason = 2,
        WonderwareAlarm = 3,
        WonderwareEvent = 4,
        License = 5,
        Performance = 6,
    }
}
