/*
 * Join entity that books a GBRessource onto a GBTermin, keyed by the pair (C_Termin, C_Ressource).
 * The caller supplies both parts of the key. Each booking adds a confirmation flag, an external ID
 * and reminder text.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GBTerminRessource")]
    public class GBTerminRessource
    {
        [Key]
        [Column("#Termin", Order = 0)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C_Termin { get; set; }

        [Key]
        [Column("#Ressource", Order = 1)]
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int C_Ressource { get; set; }

        /// <summary>
        /// The nullable bool allows three states, so an unanswered booking (null) can be told apart
        /// from a declined one (false).
        /// </summary>
        public bool? bestätigt { get; set; }

        [StringLength(256)]
        public string OutlookID { get; set; }

        public string ReminderInfo { get; set; }

        public virtual GBRessource GBRessource { get; set; }

        public virtual GBTermin GBTermin { get; set; }
    }
}
