/*
 * Plain data holder describing one file by name, path, size in megabytes, extension and Datentyp,
 * with no logic of its own.
 */
using VELVORA.AuftragsexportSN.Contracts;

namespace VELVORA.AuftragsexportSN.Model
{
    internal class File : IFile
    {
        public string Name { get; set; }
        public string Path { get; set; }
        public float SizeInMb { get; set; }
        public string Extension { get; set; }
        public string Datentyp { get; set; }
    }
}
