// Stand-in for TAPI3Lib's ITCallInfo, the data of a call.
namespace TAPI3Lib
{
    public interface ITCallInfo
    {
        int get_CallInfoLong(CALLINFO_LONG callInfoLong);

        string get_CallInfoString(CALLINFO_STRING callInfoString);
    }
}
