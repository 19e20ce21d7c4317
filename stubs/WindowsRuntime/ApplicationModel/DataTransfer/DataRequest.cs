// Stands in for the Windows Runtime (Windows.ApplicationModel.DataTransfer.DataRequest): plain; the data to share.
namespace Windows.ApplicationModel.DataTransfer
{
    public sealed class DataRequest
    {
        public DataPackage Data { get; set; } = new DataPackage();
    }
}
