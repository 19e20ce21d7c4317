/*
 * Maps a remark on an address within an order, with an optional second address in
 * C_Adresse_Vertreter; GBAdresse and GBAdresse1 are the two address navigations, and their names
 * do not say which column each one follows.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBAuftragAdresseInfo")]
    public partial class GBAuftragAdresseInfo
    {
        public int ID { get; set; }

        [Column("#Auftrag")]
        public int C_Auftrag { get; set; }

        [Column("#Adresse")]
        public int C_Adresse { get; set; }

        public string Bemerkung { get; set; }

        [Column("#Adresse#Vertreter")]
        public int? C_Adresse_Vertreter { get; set; }

        public virtual GBAdresse GBAdresse { get; set; }

        public virtual GBAdresse GBAdresse1 { get; set; }

        public virtual GBAuftrag GBAuftrag { get; set; }
    }
}
