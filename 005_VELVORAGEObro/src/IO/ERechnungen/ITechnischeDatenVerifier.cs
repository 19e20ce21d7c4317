using System.Timers;
using VELVORA.Core.IO.Compressing;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.ERechnung.Viewmodel;
using VELVORA.GEObüro.Legacy;

namespace VELVORA.GEObüro.IO.ERechnungen
{
    /// <summary>
    /// Verifies the technical data of an e-invoice archive.
    /// </summary>
    public interface ITechnischeDatenVerifier
    {
        bool Verify(string compressingPath, string zipFileName, string zipFilePath);
    }
}
