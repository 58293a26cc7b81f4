/*
 * Severity levels that select how a progress message is written to the logger.
 */
using System;

namespace Platform_Remover
{
    public enum enum_Log_Flag
    {
        Info,
        Warning,
        Error,
        Exception,

    };
}
