// Stands in for the Windows Runtime (Windows.Storage.IStorageItem): plain; a file or folder.
namespace Windows.Storage
{
    public interface IStorageItem
    {
        string Name { get; }
        string Path { get; }
    }
}
