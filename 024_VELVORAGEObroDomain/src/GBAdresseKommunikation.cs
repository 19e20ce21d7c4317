/*
 * Entity Framework mapping of GBAdresseKommunikation, whose rows are each tied through C_Adresse
 * to one GBAdresse and carry a Typ and a Sortierung.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GBAdresseKommunikation")]
    public partial class GBAdresseKommunikation
    {
        public int ID { get; set; }

        [Column("#Adresse")]
        public int C_Adresse { get; set; }

        public int Typ { get; set; }

        public string Wert { get; set; }

        /// <summary>
        /// Wert and C_Wert map to the separate columns Wert and _Wert, and nothing here keeps them
        /// in step.
        /// </summary>
        [Column("_Wert")]
        public string C_Wert { get; set; }

        [StringLength(60)]
        public string Name { get; set; }

        public int Sortierung { get; set; }

        public virtual GBAdresse GBAdresse { get; set; }
    }
}
