/*
 * Stores and queries fingerprint records per employee, keyed by device instance id and, depending
 * on the call, by finger number, template Guid or computer name.
 */
using System;
using System.Collections.Generic;

namespace VELVORA.GEObüro.MitarbeiterFingerprint
{
    public interface IMitarbeiterFingerRepository
    {
        /// <summary>
        /// DeleteFingerprint identifies a record by employee, device, finger and computer name.
        /// SaveFingerprintData takes a template Guid instead and no computer name.
        /// </summary>
        void DeleteFingerprint(int mitarbeiterId, string deviceInstanceId, int finger, string computerName);

        bool FingerprintExists(Guid templateGuid, string deviceInstanceId);

        ComputerNameFingerprintDevice[] GetComputerNames(int mitarbeiterId);

        int GetFingerAnzahl(int mitarbeiterId, string deviceInstanceId, string computerName);

        Dictionary<string, List<string>> GetMitarbeiterNameComputerFingerprint();

        void SaveFingerprintData(int mitarbeiterId, Guid templateGuid, string deviceInstanceId, int finger);
    }
}
