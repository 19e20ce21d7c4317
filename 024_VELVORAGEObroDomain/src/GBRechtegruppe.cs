/*
 * Maps the GBRechtegruppe table: a required name of up to 50 characters, two free-form text
 * settings, and the GBBenutzer rows in the group. The collection is filled in the constructor.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GBRechtegruppe")]
    public class GBRechtegruppe
    {
        public GBRechtegruppe()
        {
            GBBenutzer = new HashSet<GBBenutzer>();
        }

        public int ID { get; set; }

        [Required]
        [StringLength(50)]
        public string Name { get; set; }

        /// <summary>
        /// TypeName text puts Konfig in the SQL Server text type rather than nvarchar, so the
        /// column cannot be compared with = or indexed like an ordinary string column.
        /// </summary>
        [Column(TypeName = "text")]
        public string Konfig { get; set; }

        public string Vorgangszugriff { get; set; }

        public virtual ICollection<GBBenutzer> GBBenutzer { get; set; }
    }
}
