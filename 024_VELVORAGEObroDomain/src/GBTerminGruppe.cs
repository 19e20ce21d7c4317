/*
 * Maps GBTerminGruppe: a required name of up to 50 characters and the GBRessource rows in the
 * group. The collection is filled in the constructor.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GBTerminGruppe")]
    public class GBTerminGruppe
    {
        public GBTerminGruppe()
        {
            GBRessource = new HashSet<GBRessource>();
        }

        public int ID { get; set; }

        [Required]
        [StringLength(50)]
        public string Name { get; set; }

        public virtual ICollection<GBRessource> GBRessource { get; set; }
    }
}
