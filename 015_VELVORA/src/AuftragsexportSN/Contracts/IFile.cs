/*
 * Describes a file by name, location, extension and size in megabytes, with a settable data type.
 */
namespace VELVORA.AuftragsexportSN.Contracts
{
    public interface IFile
    {
        string Name { get; }
        string Path { get; }
        string Extension { get; }
        float SizeInMb { get; }
        string Datentyp { get; set; }
    }
}
