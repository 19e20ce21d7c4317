// Stands in for the Windows Runtime (Windows.ApplicationModel.DataTransfer.DataRequestedEventArgs): plain.
namespace Windows.ApplicationModel.DataTransfer
{
    public sealed class DataRequestedEventArgs
    {
        public DataRequest Request { get; } = new DataRequest();
    }
}
