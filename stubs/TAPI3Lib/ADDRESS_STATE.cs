// Stand-in for TAPI3Lib's ADDRESS_STATE.
namespace TAPI3Lib
{
    public enum ADDRESS_STATE
    {
        AS_INSERVICE,
        AS_OUTOFSERVICE,
    }
}
