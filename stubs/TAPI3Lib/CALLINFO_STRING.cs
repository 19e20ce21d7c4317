// Stand-in for TAPI3Lib's CALLINFO_STRING.
namespace TAPI3Lib
{
    public enum CALLINFO_STRING
    {
        CIS_CALLERIDNAME,
        CIS_CALLERIDNUMBER,
        CIS_CALLEDIDNAME,
        CIS_CALLEDIDNUMBER,
    }
}
