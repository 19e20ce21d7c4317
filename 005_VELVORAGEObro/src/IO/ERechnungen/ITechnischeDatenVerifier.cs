/*
 * Verifies an e-invoice archive, given a compression path, a zip name and a zip path, and returns
 * a bool.
 */
using System.Timers;
using VELVORA.GEObüro.Data;

namespace VELVORA.GEObüro.IO.ERechnungen
{
    public interface ITechnischeDatenVerifier
    {
        bool Verify(string compressingPath, string zipFileName, string zipFilePath);
    }
}
