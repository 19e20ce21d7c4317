using System;
using TAPI3Lib;

namespace VELVORA.GEObüro.Phone
{
    /// <summary>
    /// The caller of a call whose state changed: number and name as the telephone line reports them (empty where the
    /// line reports none).
    /// </summary>
    public class CallStateEventArgs : EventArgs
    {
        public CallStateEventArgs(ITCallInfo call)
        {
            CallerID = GetCallInfo(call, CALLINFO_STRING.CIS_CALLERIDNUMBER);
            CallerName = GetCallInfo(call, CALLINFO_STRING.CIS_CALLERIDNAME);
        }

        public string CallerID { get; }

        public string CallerName { get; }

        private static string GetCallInfo(ITCallInfo call, CALLINFO_STRING info)
        {
            // The line throws for data it does not know (e.g. a suppressed number).
            try
            {
                return call.get_CallInfoString(info) ?? string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
