/*
 * Maps one link between an order and an address under an address type, with an optional remark;
 * all three links are non-nullable ints, and ID is still the primary key by EF's naming convention
 * even though it is declared last.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBAuftragAdresse")]
    public partial class GBAuftragAdresse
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
