using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    /// <summary>
    /// Row of the management cockpit view of unbilled hours, one per order and one placeholder row
    /// per order type.
    /// </summary>
    [Table("view_mmc_Stunden")]
    public partial class view_mmc_Stunden
    {
        [Key]
        [Column(Order = 0)]
        public string Nummer { get; set; }

        [Key]
        [Column(Order = 1)]
        public string Auftragsart { get; set; }

        [Column("#Auftrag")]
        public int? C_Auftrag { get; set; }

        [Key]
        [Column(Order = 2)]
        public string Art { get; set; }

        public decimal? Betrag { get; set; }
    }
}
