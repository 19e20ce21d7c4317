// Stands in for the Windows Runtime (Windows.ApplicationModel.DataTransfer.DataTransferManager): plain; the share dialog
// is part of Windows, which does not run here, so no manager is ever handed out and no request is raised.
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;

namespace Windows.ApplicationModel.DataTransfer
{
    public sealed class DataTransferManager
    {
        private TypedEventHandler<DataTransferManager, DataRequestedEventArgs> dataRequested;

        private DataTransferManager()
        {
        }

        public EventRegistrationToken add_DataRequested(TypedEventHandler<DataTransferManager, DataRequestedEventArgs> handler)
        {
            dataRequested += handler;
            return default(EventRegistrationToken);
        }

        public void remove_DataRequested(EventRegistrationToken token)
        {
            dataRequested = null;
        }
    }
}
