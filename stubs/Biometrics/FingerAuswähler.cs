// Stands in for VELVORA.Biometrics.FingerAuswähler, which lets the user pick the finger to register; no reader is
// attached, so nothing is registered.
namespace VELVORA.Biometrics
{
    public class FingerAuswähler : IFingerAuswähler
    {
    }
}
