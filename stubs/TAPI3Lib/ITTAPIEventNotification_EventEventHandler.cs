// Stand-in for TAPI3Lib's handler of TAPI events.
namespace TAPI3Lib
{
    public delegate void ITTAPIEventNotification_EventEventHandler(TAPI_EVENT TapiEvent, object pEvent);
}
