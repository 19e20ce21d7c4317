/*
 * Maps one row of GBFingerprintDevice: a device named by a required instance id and a required
 * name, each at most 64 characters, plus a Guid, together with the GBMitarbeiterFingerprint rows
 * that belong to it.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBFingerprintDevice")]
    public class GBFingerprintDevice
    {
        public GBFingerprintDevice()
        {
            // Starts the set empty, so fingerprint rows can be attached to a device that has not
            // been saved yet.
            this.GBMitarbeiterFingerprint = new HashSet<GBMitarbeiterFingerprint>();
        }
    
        public int ID { get; set; }
        [System.ComponentModel.DataAnnotations.Required]
        [System.ComponentModel.DataAnnotations.StringLength(64)]
        public string DeviceInstanceId { get; set; }
        public System.Guid WinBioDatabaseGuid { get; set; }
        [System.ComponentModel.DataAnnotations.Required]
        [System.ComponentModel.DataAnnotations.StringLength(64)]
        public string DeviceName { get; set; }
    
        public virtual ICollection<GBMitarbeiterFingerprint> GBMitarbeiterFingerprint { get; set; }
    }
}
