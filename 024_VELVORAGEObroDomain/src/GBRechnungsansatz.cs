/*
 * Maps one Rechnungsansatz row per Auftrag, numbered by Ansatznr and lfdNummer with a typ code;
 * Daten is text of at most 962 characters, while RechnungsansatzJsonModel exposes Daten as
 * Tuple<int, string>, so it must be converted.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace VELVORA.GEObüro.Domain
{

    [Table("GBRechnungsansatz")]
    public class GBRechnungsansatz
    {
        public int ID { get; set; }

        [Column("#Auftrag")]
        public int C_Auftrag { get; set; }

        public int Ansatznr { get; set; }

        public int typ { get; set; }

        public int lfdNummer { get; set; }

        [StringLength(16)]
        public string Ansatzname { get; set; }

        [StringLength(962)]
        public string Daten { get; set; }

        public virtual GBAuftrag GBAuftrag { get; set; }
    }
}
