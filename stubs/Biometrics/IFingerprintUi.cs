// Stands in for VELVORA.Biometrics.IFingerprintUi, the window that asks for a finger on the reader; no reader is
// attached, so it is never shown.
namespace VELVORA.Biometrics
{
    public interface IFingerprintUi
    {
    }
}
