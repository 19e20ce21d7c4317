/*
 * Join entity that puts a GBMitarbeiter into a GBTrupp, keyed by the pair (C_Trupp,
 * C_Mitarbeiter). Both values are supplied by the caller. Because of this key, an employee can
 * appear in a given Trupp only once.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GBTruppMitarbeiter")]
    public class GBTruppMitarbeiter
    {
        [Key]
        [Column("#Trupp", Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C_Trupp { get; set; }

        [Key]
        [Column("#Mitarbeiter", Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C_Mitarbeiter { get; set; }

        /// <summary>
        /// C_Sortierung is nullable and not part of the key, so two members may share a value or
        /// have none.
        /// </summary>
        [Column("_Sortierung")]
        public int? C_Sortierung { get; set; }

        public virtual GBMitarbeiter GBMitarbeiter { get; set; }

        public virtual GBTrupp GBTrupp { get; set; }
    }
}
