// Stands in for VELVORA.Biometrics.IFingerAuswähler, which lets the user pick the finger to register; no reader is
// attached, so nothing is registered.
namespace VELVORA.Biometrics
{
    public interface IFingerAuswähler
    {
    }
}
