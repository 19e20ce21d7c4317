using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    /// <summary>
    /// Row of the management cockpit view of the last seven days per employee; Wert is 1 where a
    /// diary line exists for that day.
    /// </summary>
    [Table("view_mmc_Fehlende_Tagebücher")]
    public partial class view_mmc_Fehlende_Tagebücher
    {
        [Key]
        [Column(Order = 0)]
        public string Name { get; set; }

        public int Personalnr { get; set; }

        public string AName { get; set; }

        [Key]
        [Column(Order = 1, TypeName = "date")]
        public DateTime Datum { get; set; }

        public string Wochentag { get; set; }

        public int Wert { get; set; }

        public DateTime heute { get; set; }
    }
}
