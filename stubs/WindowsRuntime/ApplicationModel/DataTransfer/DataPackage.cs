// Stands in for the Windows Runtime (Windows.ApplicationModel.DataTransfer.DataPackage): plain; keeps what is set.
using System.Collections.Generic;
using System.Linq;
using Windows.Storage;

namespace Windows.ApplicationModel.DataTransfer
{
    public sealed class DataPackage
    {
        public DataPackagePropertySet Properties { get; } = new DataPackagePropertySet();

        public IReadOnlyList<IStorageItem> StorageItems { get; private set; } = new IStorageItem[0];

        public void SetStorageItems(IEnumerable<IStorageItem> value)
        {
            StorageItems = value.ToList();
        }
    }
}
