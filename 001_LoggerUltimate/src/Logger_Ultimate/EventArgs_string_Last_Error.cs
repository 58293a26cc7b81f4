/*
 * Carries one read-only error text as event data, set once when the arguments object is
 * constructed.
 */
using System;
using System.Windows.Forms;
using Logger_Ultimate;

namespace Logger_Ultimate
{
    public class EventArgs_string_Last_Error : EventArgs
    {
        public readonly string string_Last_Error;

        public EventArgs_string_Last_Error(string string_Last_Error_)
        {
            string_Last_Error = string_Last_Error_;
        }
    }
}
