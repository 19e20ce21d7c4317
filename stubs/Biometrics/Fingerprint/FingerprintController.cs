// Stands in for VELVORA.Biometrics.Fingerprint.FingerprintController, which identifies users by the finger laid on
// the reader: no reader is attached, so no finger is ever scanned and no template exists.
using System;

namespace VELVORA.Biometrics.Fingerprint
{
    public class FingerprintController : IDisposable
    {
        public FingerprintController(Fingerprint fingerprint, IFingerprintUi fingerprintUi, IFingerAuswähler fingerAuswähler, IWinBioRepository winBioRepository)
        {
        }

        /// <summary>
        /// Raised with the template's id when a registered finger is recognised; without a reader
        /// it is never raised.
        /// </summary>
        public event Action<Guid> FingerScanned;

        /// <summary>
        /// Starts waiting for a finger; without a reader there is nothing to wait for.
        /// </summary>
        public void ActivateIdentify()
        {
        }

        /// <summary>
        /// Whether the reader holds any registered finger: without a reader, none.
        /// </summary>
        public bool FingerprintExists()
        {
            return false;
        }

        public void Dispose()
        {
            FingerScanned = null;
        }
    }
}
