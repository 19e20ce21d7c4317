/*
 * Maps the GBReiseart table, which holds rows that GBDienstreise entries refer to. Each row has a
 * short name, a name, a numeric Faktor, accounting strings and a gesperrt flag.
 */
namespace VELVORA.GEObüro.Domain
{
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("GBReiseart")]
    public class GBReiseart
    {
        public GBReiseart()
        {
            GBDienstreise = new HashSet<GBDienstreise>();
        }

        public int ID { get; set; }

        /// <summary>
        /// StringLength(4) means a value such as "ABCDE" fails validation, and Required also
        /// rejects null or an empty string.
        /// </summary>
        [Required]
        [StringLength(4)]
        public string Kurzname { get; set; }

        [Required]
        [StringLength(50)]
        public string Name { get; set; }

        /// <summary>
        /// A C# float is single-precision (real on SQL Server), so Faktor keeps only about seven
        /// significant digits.
        /// </summary>
        public float Faktor { get; set; }

        [StringLength(40)]
        public string Haushaltsstelle { get; set; }

        public bool gesperrt { get; set; }

        [StringLength(20)]
        public string Kostenstelle { get; set; }

        [StringLength(20)]
        public string Sachkonto { get; set; }

        public virtual ICollection<GBDienstreise> GBDienstreise { get; set; }
    }
}
