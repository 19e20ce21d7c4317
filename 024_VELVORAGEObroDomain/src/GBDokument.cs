/*
 * Maps a document row with a name, a type and an optional print type. It can also carry optional
 * follow-up targets (an order, a process type and an address) and a link to a GBDokumentInfo row
 * marked as the original. It also holds collections of GBDokumentInfo rows, print lists and
 * processes, all of which start empty.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBDokument")]
    public class GBDokument
    {
        public GBDokument()
        {
            this.GBDokumentInfo = new HashSet<GBDokumentInfo>();
            this.GBDruckliste = new HashSet<GBDruckliste>();
            this.GBVorgang = new HashSet<GBVorgang>();
        }

        public int ID { get; set; }

        [StringLength(255)]
        public string Name { get; set; }

        [StringLength(6)]
        public string Dokumenttyp { get; set; }

        [Column("#Druckart")]
        public int? C_Druckart { get; set; }

        public System.DateTime? erzeugt { get; set; }

        [StringLength(20)]
        public string D3_doc_id { get; set; }

        [Column("#Auftrag#FolgeAuftrag")]
        public int? C_Auftrag_FolgeAuftrag { get; set; }

        [Column("#Vorgangsart#FolgeVorgangsart")]
        public int? C_Vorgangsart_FolgeVorgangsart { get; set; }

        [Column("#Adresse#FolgeAdresse")]
        public int? C_Adresse_FolgeAdresse { get; set; }

        /// <summary>
        /// The single GBDokumentInfo1 reference and the GBDokumentInfo collection are two separate
        /// relationships to the same type, so a document can point to one info row while owning
        /// others.
        /// </summary>
        [Column("#DokumentInfo#Original")]
        public int? C_DokumentInfo_Original { get; set; }

        public virtual GBAdresse GBAdresse { get; set; }
        public virtual GBAuftrag GBAuftrag { get; set; }
        public virtual ICollection<GBDokumentInfo> GBDokumentInfo { get; set; }
        public virtual GBDruckart GBDruckart { get; set; }
        public virtual GBVorgangsart GBVorgangsart { get; set; }
        public virtual ICollection<GBDruckliste> GBDruckliste { get; set; }
        public virtual ICollection<GBVorgang> GBVorgang { get; set; }
        /// <summary>
        /// Each '#A#B' column above becomes C_A_B. The navigation GBAdresse, GBAuftrag and
        /// GBVorgangsart properties carry the target type names.
        /// </summary>
        public virtual GBDokumentInfo GBDokumentInfo1 { get; set; }

        /// <summary>
        /// Text joins Name and Dokumenttyp with no separator, and a null part counts as empty. For
        /// example, Name "Bericht" with a null Dokumenttyp gives "Bericht". NotMapped keeps Text
        /// out of the table.
        /// </summary>
        [NotMapped]
        public string Text => Name + Dokumenttyp;
    }
}
