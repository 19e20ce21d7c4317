/*
 * Maps the join table between GBMitarbeitergruppe and GBStundensatz, each row carrying a
 * StundensatzInnen and a StundensatzAussen for that pairing.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace VELVORA.GEObüro.Domain
{
    [Table("GBMitarbeitergruppeStundensatz")]
    public class GBMitarbeitergruppeStundensatz
    {
        /// <summary>
        /// The key is composite over all four columns in the given Order, so rows differing only in
        /// a rate are distinct; DatabaseGeneratedOption.None means both ids must be supplied by the
        /// code.
        /// </summary>
        [Key]
        [Column("#Mitarbeitergruppe", Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C_Mitarbeitergruppe { get; set; }

        [Key]
        [Column("#Stundensatz", Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C_Stundensatz { get; set; }

        [Key]
        [Column(Order = 2, TypeName = "money")]
        public decimal StundensatzInnen { get; set; }

        [Key]
        [Column(Order = 3, TypeName = "money")]
        public decimal StundensatzAussen { get; set; }
        public virtual GBMitarbeitergruppe GBMitarbeitergruppe { get; set; }
        public virtual GBStundensatz GBStundensatz { get; set; }
    }
}
