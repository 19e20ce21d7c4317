/*
 * Join entity that links a GBTerminGruppe to a GBRessource. The two int columns form the composite
 * key in the order set by Column Order. Neither value comes from the database, so both must be set
 * before saving.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GBRessourceTerminGruppe")]
    public class GBRessourceTerminGruppe
    {
        [Key]
        [Column("#TerminGruppe", Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C_TerminGruppe { get; set; }

        [Key]
        [Column("#Ressource", Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C_Ressource { get; set; }

        /// <summary>
        /// There are two GBRessource navigations, but only one C_Ressource key column appears here.
        /// Nothing in these attributes states which column GBRessource1 follows.
        /// </summary>
        public virtual GBRessource GBRessource { get; set; }

        public virtual GBRessource GBRessource1 { get; set; }

        public virtual GBTerminGruppe GBTerminGruppe { get; set; }
    }
}
