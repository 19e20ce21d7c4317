/*
 * Maps a GBAuftragAdresse row that links one order to one address under an address type, with an
 * optional remark. All three keys are non-nullable ints, so every row needs all three links.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBAuftragAdresse")]
    public class GBAuftragAdresse
    {
        [Column("#Adresstyp")]
        public int C_Adresstyp { get; set; }
        [Column("#Auftrag")]
        public int C_Auftrag { get; set; }
        [Column("#Adresse")]
        public int C_Adresse { get; set; }
        public string Bemerkung { get; set; }
        public int ID { get; set; }

        public virtual GBAdresse GBAdresse { get; set; }
        public virtual GBAdresstyp GBAdresstyp { get; set; }
        public virtual GBAuftrag GBAuftrag { get; set; }
    }
}
