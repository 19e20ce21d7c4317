// Stands in for VELVORA.Biometrics.IWinBioRepository, the store of the templates that the Windows biometric
// framework holds for a fingerprint reader; no reader is attached, so it holds none.
namespace VELVORA.Biometrics
{
    public interface IWinBioRepository
    {
    }
}
