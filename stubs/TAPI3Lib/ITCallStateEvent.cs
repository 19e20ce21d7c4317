// Stand-in for TAPI3Lib's ITCallStateEvent, the report of a call's new state.
namespace TAPI3Lib
{
    public interface ITCallStateEvent
    {
        CALL_STATE State { get; }

        ITCallInfo Call { get; }
    }
}
