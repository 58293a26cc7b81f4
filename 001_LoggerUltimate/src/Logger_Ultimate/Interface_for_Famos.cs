/*
 * Declares a delegate type, hidden from COM, that takes one message string.
 */
namespace Logger_Ultimate
{
    #region "----------- DLL -----------"
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void delegate_wwLogMsg(string strMsg);
    #endregion
}
