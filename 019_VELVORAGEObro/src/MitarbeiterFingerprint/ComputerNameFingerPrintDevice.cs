/*
 * Holds a computer name together with a fingerprint device's name and instance id. The display
 * text shows only the first two, separated by a slash.
 */
namespace VELVORA.GEObüro.MitarbeiterFingerprint
{
    public class ComputerNameFingerprintDevice
    {
        public string ComputerName { get; set; }
        public string FingerprintDeviceName { get; set; }
        public string DeviceInstanceId { get; set; }
        public ComputerNameFingerprintDevice(string computerName, string fingerprintDeviceName, string deviceInstanceId)
            { ComputerName = computerName; FingerprintDeviceName = fingerprintDeviceName; DeviceInstanceId = deviceInstanceId; }

        /// <summary>
        /// The instance id is left out, so two entries that differ only in it show the same text.
        /// </summary>
        public override string ToString() => $"{ComputerName} / {FingerprintDeviceName}";
    }
}
