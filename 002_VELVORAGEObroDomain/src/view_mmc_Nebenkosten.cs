using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    /// <summary>
    /// Row of the management cockpit view of unbilled incidental costs, one per order.
    /// </summary>
    [Table("view_mmc_Nebenkosten")]
    public partial class view_mmc_Nebenkosten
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
