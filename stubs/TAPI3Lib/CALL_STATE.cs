// Stand-in for TAPI3Lib's CALL_STATE.
namespace TAPI3Lib
{
    public enum CALL_STATE
    {
        CS_IDLE,
        CS_INPROGRESS,
        CS_CONNECTED,
        CS_DISCONNECTED,
        CS_OFFERING,
        CS_HOLD,
        CS_QUEUED,
    }
}
