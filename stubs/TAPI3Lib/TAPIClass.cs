// Stand-in for TAPI3Lib's TAPIClass. There is no telephone here: the object offers no address (no line), so no call
// notification is ever registered and no call event fires.
using System;

namespace TAPI3Lib
{
    public class TAPIClass : TAPI
    {
        private bool initialized;

        public event ITTAPIEventNotification_EventEventHandler ITTAPIEventNotification_Event_Event;

        /// <summary>The lines of the computer: none.</summary>
        public object Addresses
        {
            get
            {
                if (!initialized)
                    throw new InvalidOperationException("TAPI is not initialized.");
                return new ITCollectionList();
            }
        }

        public int EventFilter { get; set; }

        public void Initialize()
        {
            initialized = true;
        }

        public void Shutdown()
        {
            initialized = false;
        }

        public int RegisterCallNotifications(ITAddress address, bool monitor, bool owner, int mediaTypes, int callbackInstance)
        {
            throw new InvalidOperationException("No telephone line is available.");
        }
    }
}
