/*
 * Maps a GBDokumentInfo row holding a status, a remark, a file GUID, optional raw bytes with a
 * Compressed flag, a required signature, a date and a user. It links to one GBDokument through
 * C_Dokument and is watched by GBDokumentMonitor rows. GBDokument1 collects documents that refer
 * to this row through a second relationship.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBDokumentInfo")]
    public class GBDokumentInfo
    {
        public GBDokumentInfo()
        {
            GBDokument1 = new HashSet<GBDokument>();
            this.GBDokumentMonitor = new HashSet<GBDokumentMonitor>();
        }

        public int ID { get; set; }

        [Column("#Status")]
        public int C_Status { get; set; }

        [StringLength(500)]
        public string Bemerkung { get; set; }

        /// <summary>
        /// This Guid is non-nullable, so a new object holds Guid.Empty until it is set.
        /// </summary>
        [Column("_FileGuid")]
        public Guid C_FileGuid { get; set; }

        /// <summary>
        /// This column has no TypeName or length, so its SQL type follows the default for byte
        /// arrays. Null is allowed.
        /// </summary>
        [Column("_FSDaten")]
        public byte[] C_FSDaten { get; set; }

        public bool Compressed { get; set; }

        [Required]
        [StringLength(500)]
        public string Signatur { get; set; }

        public System.DateTime Datum { get; set; }

        [Column("#Benutzer")]
        public int C_Benutzer { get; set; }

        [Column("#Dokument")]
        public int C_Dokument { get; set; }

        /// <summary>
        /// This is nullable, so null, meaning unknown, stays separate from false.
        /// </summary>
        [Column("_Exist_FsDaten")]
        public bool? C_Exist_FsDaten { get; set; }

        public virtual GBBenutzer GBBenutzer { get; set; }
        public virtual GBDokument GBDokument { get; set; }
        public virtual ICollection<GBDokument> GBDokument1 { get; set; }
        public virtual ICollection<GBDokumentMonitor> GBDokumentMonitor { get; set; }
    }
}
