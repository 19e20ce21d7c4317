/*
 * Maps a GBAuftragAdresseInfo row. Like GBAuftragAdresse it joins an order and an address, but it
 * has no address type and carries only a free remark for the pair.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBAuftragAdresseInfo")]
    public class GBAuftragAdresseInfo
    {
        public int ID { get; set; }
        [Column("#Auftrag")]
        public int C_Auftrag { get; set; }
        [Column("#Adresse")]
        public int C_Adresse { get; set; }
        public string Bemerkung { get; set; }

        public virtual GBAdresse GBAdresse { get; set; }
        public virtual GBAuftrag GBAuftrag { get; set; }
    }
}
