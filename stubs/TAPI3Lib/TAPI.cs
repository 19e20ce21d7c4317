// Stand-in for TAPI3Lib's TAPI interface, the telephony object of TAPI 3.
namespace TAPI3Lib
{
    public interface TAPI
    {
        event ITTAPIEventNotification_EventEventHandler ITTAPIEventNotification_Event_Event;

        object Addresses { get; }

        int EventFilter { get; set; }

        void Initialize();

        void Shutdown();

        int RegisterCallNotifications(ITAddress address, bool monitor, bool owner, int mediaTypes, int callbackInstance);
    }
}
