using System;

namespace VELVORA.GEObüro.Contracts.Dokumente
{
    /// <summary>
    /// A document's content in a file on disk; disposing it may delete the file.
    /// </summary>
    public interface IDokumentTempFile : IDisposable
    {
        string FilePath { get; }

        byte[] GetDaten();
    }
}
