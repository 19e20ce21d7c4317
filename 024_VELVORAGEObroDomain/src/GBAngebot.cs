/*
 * Entity Framework mapping of GBAngebot, linking each row to one GBVorgang and optionally to one
 * GBRechnungsdaten.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GBAngebot")]
    public partial class GBAngebot
    {
        public int ID { get; set; }

        public int Nummer { get; set; }

        /// <summary>
        /// C_Auftrag and C_Firma are required ints with no navigation in this class; of the
        /// reference columns, only C_Rechnungsdaten is nullable.
        /// </summary>
        [Column("#Auftrag")]
        public int C_Auftrag { get; set; }

        [Column(TypeName = "money")]
        public decimal Betrag { get; set; }

        [Column("#Vorgang")]
        public int C_Vorgang { get; set; }

        [Column("#Rechnungsdaten")]
        public int? C_Rechnungsdaten { get; set; }

        [Column("#Firma")]
        public int C_Firma { get; set; }

        public virtual GBRechnungsdaten GBRechnungsdaten { get; set; }

        public virtual GBVorgang GBVorgang { get; set; }
    }
}
