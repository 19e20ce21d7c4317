/*
 * Maps GBStundensatz, which has only an ID and a name. Its three collections list the GBAdresse,
 * GBAuftrag and GBMitarbeitergruppeStundensatz rows that refer to it. The constructor fills all
 * three so that new instances can take children at once.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GBStundensatz")]
    public class GBStundensatz
    {
        public GBStundensatz()
        {
            GBAdresse = new HashSet<GBAdresse>();
            GBAuftrag = new HashSet<GBAuftrag>();
            GBMitarbeitergruppeStundensatz = new HashSet<GBMitarbeitergruppeStundensatz>();
        }

        public int ID { get; set; }

        [StringLength(80)]
        public string Name { get; set; }

        public virtual ICollection<GBAdresse> GBAdresse { get; set; }

        public virtual ICollection<GBAuftrag> GBAuftrag { get; set; }

        public virtual ICollection<GBMitarbeitergruppeStundensatz> GBMitarbeitergruppeStundensatz { get; set; }
    }
}
