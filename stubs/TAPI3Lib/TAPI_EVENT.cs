// Stand-in for TAPI3Lib's TAPI_EVENT.
namespace TAPI3Lib
{
    /// <summary>
    /// TAPI 3 defines further flags from TE_PRIVATE (0x80) on; this stub stops here.
    /// </summary>
    public enum TAPI_EVENT
    {
        TE_TAPIOBJECT = 0x1,
        TE_ADDRESS = 0x2,
        TE_CALLNOTIFICATION = 0x4,
        TE_CALLSTATE = 0x8,
        TE_CALLMEDIA = 0x10,
        TE_CALLHUB = 0x20,
        TE_CALLINFOCHANGE = 0x40,
    }
}
