// Stands in for VELVORA.Biometrics.WinBioRepository, the store of the templates that the Windows biometric
// framework holds for a fingerprint reader; no reader is attached, so it holds none.
namespace VELVORA.Biometrics
{
    public class WinBioRepository : IWinBioRepository
    {
    }
}
