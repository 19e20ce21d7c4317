// Stands in for VELVORA.Biometrics.Fingerprint.Fingerprint, the access to the fingerprint readers of the machine:
// no reader is attached here, so it counts none.
namespace VELVORA.Biometrics.Fingerprint
{
    public class Fingerprint
    {
        /// <summary>
        /// The number of fingerprint readers attached: none.
        /// </summary>
        public static int GetUnitCount()
        {
            return 0;
        }
    }
}
