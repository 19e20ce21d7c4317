// Stands in for the Windows Runtime (Windows.ApplicationModel.DataTransfer.DataPackagePropertySet): plain; keeps what is set.
namespace Windows.ApplicationModel.DataTransfer
{
    public sealed class DataPackagePropertySet
    {
        public string Title { get; set; }

        public string Description { get; set; }
    }
}
